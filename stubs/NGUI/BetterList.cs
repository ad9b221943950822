// Stand-in for NGUI's BetterList, written from the game's calls; it replaces NGUI. A list whose
// backing array (buffer) the caller reads directly; size is the count in use.
public class BetterList<T>
{
    public T[] buffer = new T[0];
    public int size;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Add(T item)
    {
        if (size == buffer.Length) System.Array.Resize(ref buffer, size == 0 ? 32 : size * 2);
        buffer[size++] = item;
    }

    public void Clear() { size = 0; }
}
