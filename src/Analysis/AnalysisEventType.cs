/*
 * Numbers the analytics events that can be reported, with explicit values from 1 to 20 and no
 * gaps, so reordering the members would not change any member's number.
 */
namespace Analysis
{
    public enum AnalysisEventType
    {
        OPEN_GAME = 1,
        BEGIN_DOWNLOAD = 2,
        DOWNLOAD_SUCCESS = 3,
        ACCOUNT_REGIST_SUCCESS = 4,
        CLICK_LOGIN_BUTTON = 5,
        CLICK_CREATE_ROLE = 6,
        LOGIN_SUCCESS = 7,
        COMPLETE_NOVICE_TUTORIAL = 8,
        PAYMENT_SUCCESS = 9,
        ENTER_MALL = 10,
        CLICK_CREATE_ROLE_START = 11,
        CLICK_NEW_GUIDE = 12,
        CLICK_OLD_GUIDE = 13,
        NEW_GUIDE_STEP = 14,
        ENTER_RECHARGE_MALL = 15,
        GET_VIRTUAL_SURRENCY = 16,
        SPEND_VIRTUAL_SURRENCY = 17,
        SHARE = 18,
        LEVEL_UP = 19,
        SERVER_TIME = 20,
    }
}
