-- The activities' red points, as the world window's buttons ask for them. No activity runs here
-- (the server stand-in opens none), so none has anything new to show.
ActivityLittleRedPoint = {}

function ActivityLittleRedPoint.ShowRedPoint_Activity()
    return false
end

function ActivityLittleRedPoint.ShowRedPoint_MagicMark()
    return false
end

return ActivityLittleRedPoint
