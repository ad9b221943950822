using System.Collections.Generic;

/// <summary>
/// 数据驱动: a data collection kept in a list, with the data set before it, that a view reads by
/// index and refreshes from when DataChanged runs.
/// </summary>
public class DataCollectionL<T> : IDataCollection, IDataCollection<T>
{
    protected List<T> m_Data = new List<T>();
    protected List<T> m_LastData = new List<T>();

    public System.Action DataChanged { get; set; }

    public int count
    {
        get { return m_Data.Count; }
    }

    public int capacity
    {
        get { return m_Data.Capacity; }
    }

    public int selectIndex { get; set; }

    /// <summary>
    /// The data set now becomes the last one and a view refreshes; false when there is none.
    /// </summary>
    public virtual bool FillData()
    {
        m_LastData = new List<T>(m_Data);
        if (DataChanged != null)
        {
            DataChanged();
        }
        return m_Data.Count > 0;
    }

    public T GetDataValueAt(int index)
    {
        return index >= 0 && index < m_Data.Count ? m_Data[index] : default(T);
    }

    public T GetLastDataValueAt(int index)
    {
        return index >= 0 && index < m_LastData.Count ? m_LastData[index] : default(T);
    }

    object IDataCollection.GetDataValueAt(int index)
    {
        return GetDataValueAt(index);
    }

    object IDataCollection.GetLastDataValueAt(int index)
    {
        return GetLastDataValueAt(index);
    }
}
