namespace Room
{
    /// <summary>
    /// A furniture row's f_FurnitureType: 0 is a carpet, 1 a curtain, 21 a door.
    /// </summary>
    public enum FurnitureType
    {
        Carpet = 0,
        Curtain = 1,
        Bed = 2,
        Sofa = 3,
        Locker = 4,
        Fireplace = 5,
        TablesChairs = 6,
        Electrical = 7,
        Lamps = 8,
        Bath = 9,
        Kitchenware = 10,
        Plant = 11,
        Mirror = 12,
        MusicalInstrument = 13,
        Luggage = 14,
        WallLocker = 15,
        Mural = 16,
        WallCecoration = 17,
        Clock = 18,
        WallPaper = 19,
        FloorMat = 20,
        Doors = 21,
        Other = 22,
    }
}
