namespace Communication.DataStruct
{
    /// <summary>
    /// What a garment lets its wearer do, as the handbook's f_OperationAttr lists it (1 to 8, in
    /// the order of the handbook's ability tags).
    /// </summary>
    public enum EQUIPMENTOperationAttr
    {
        e_OperationAttr_Bag = 1,
        e_OperationAttr_SingleFlyAround = 2,
        e_OperationAttr_DoubleFlyAround = 3,
        e_OperationAttr_SingleRidingAround = 4,
        e_OperationAttr_DoubleRidingAround = 5,
        e_OperationAttr_Trasform = 6,
        e_OperationAttr_ChangeHair = 7,
        e_OperationAttr_ChangeBody = 8,
    }
}
