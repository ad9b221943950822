-- The carnival activity's window, as far as the world window asks it: no carnival runs here, so
-- it has no red point.
UI_Activity_CarnivalWnd = {}

function UI_Activity_CarnivalWnd.HasRedPoint()
    return false
end

return UI_Activity_CarnivalWnd
