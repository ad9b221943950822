/*
 * Pairs a title type and a title id, the id starting at zero.
 */
namespace ClientData
{
    public class ParamAddTitle
    {
        public eTitleType titleType = new eTitleType {};
        public uint titleId = 0;
    }
}
