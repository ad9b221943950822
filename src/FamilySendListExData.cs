/*
 * Plain data pair holding an exchange id and a sex type.
 */
using ClientData;

public class FamilySendListExData
{
    public uint exchangeId = 0;
    public Sex_Type sexType;
}
