using System.Collections.Generic;

/// <summary>
/// Keeps a list of handlers without duplicates; the list is created lazily when the first handler
/// is added.
/// </summary>
public class EventBase
{
    private List<HandlerEvent> m_HandlerStore;

	public void AddEvent(HandlerEvent handle)
    {
        if (null == handle) 
        {
            return;
        }
        if (null == m_HandlerStore)
        {
			m_HandlerStore = new List<HandlerEvent>();
       	}
		foreach(HandlerEvent o in m_HandlerStore) {
			// Delegates compare by target and method, so the same method on the same object is
			// added only once.
			if (o == handle)
				return;
		}
			 
        m_HandlerStore.Add(handle);
    }
	
	public int DelEvent(HandlerEvent handle)
    {
        if (null == handle) 
        {
            return 0;
        }
        if (null == m_HandlerStore)
        {
            return 0;
        }
        m_HandlerStore.Remove(handle);
        // Returns the handlers left so the caller can drop the event once the count is zero.
        return m_HandlerStore.Count;
    }


    public void Execute(object param)
    {
        if (null != m_HandlerStore) 
        {
            // Count is read on every pass, so a handler removed during Execute can cause the next
            // handler to be skipped.
            for (int i = 0; i < m_HandlerStore.Count; ++i)
            {
				if(m_HandlerStore[i] != null) m_HandlerStore[i](param);
			}
        }
        
    }
}
