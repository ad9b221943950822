namespace ClientData
{
    /// <summary>
    /// One pokedex kind as a personal page's map cell shows it: the kind, and the progress text
    /// shown when the kind has no suits.
    /// </summary>
    public class PersonalShowPokedexItem
    {
        public ePokedexType pokedexType;
        public string schedule;
    }
}
