using System.Collections;

/// <summary>
/// A Hashtable that keeps its keys in the order they were added: Keys and Values (and foreach)
/// list them in that order.
/// </summary>
public class XQHashtable : Hashtable
{
    private readonly ArrayList m_Keys = new ArrayList();

    public XQHashtable()
    {
    }

    public override object this[object key]
    {
        get { return base[key]; }
        set
        {
            if (!base.ContainsKey(key))
            {
                m_Keys.Add(key);
            }
            base[key] = value;
        }
    }

    public override ICollection Keys
    {
        get { return m_Keys.ToArray(); }
    }

    public override ICollection Values
    {
        get
        {
            ArrayList values = new ArrayList(m_Keys.Count);
            foreach (object key in m_Keys)
            {
                values.Add(base[key]);
            }
            return values;
        }
    }

    public override void Add(object key, object value)
    {
        base.Add(key, value);
        m_Keys.Add(key);
    }

    public override void Remove(object key)
    {
        if (base.ContainsKey(key))
        {
            base.Remove(key);
            m_Keys.Remove(key);
        }
    }

    public override void Clear()
    {
        base.Clear();
        m_Keys.Clear();
    }

    public override IDictionaryEnumerator GetEnumerator()
    {
        return new OrderedEnumerator(this);
    }

    private class OrderedEnumerator : IDictionaryEnumerator
    {
        private readonly XQHashtable m_Table;
        private readonly object[] m_KeyArray;
        private int m_nIndex = -1;

        public OrderedEnumerator(XQHashtable table)
        {
            m_Table = table;
            m_KeyArray = table.m_Keys.ToArray();
        }

        public DictionaryEntry Entry
        {
            get { return new DictionaryEntry(Key, Value); }
        }

        public object Key
        {
            get { return m_KeyArray[m_nIndex]; }
        }

        public object Value
        {
            get { return m_Table[m_KeyArray[m_nIndex]]; }
        }

        public object Current
        {
            get { return Entry; }
        }

        public bool MoveNext()
        {
            return ++m_nIndex < m_KeyArray.Length;
        }

        public void Reset()
        {
            m_nIndex = -1;
        }
    }
}
