/*
 * Keeps a list of HandlerEvent delegates, created on the first AddEvent, and calls each one with a
 * single object argument when Execute runs.
 */
using System.Collections.Generic;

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
		// Skips a handler that is already stored; delegate == compares target and method, so the
		// same method on the same object is added once.
		foreach(HandlerEvent o in m_HandlerStore) {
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
        // Returns how many handlers remain, or 0 when the handle is null or nothing was ever
        // added.
        m_HandlerStore.Remove(handle);
        return m_HandlerStore.Count;
    }


    public void Execute(object param)
    {
        if (null != m_HandlerStore) 
        {
            // Runs over a copy, so a handler removed during Execute does not skip the next one.
            HandlerEvent[] handlers = m_HandlerStore.ToArray();
            for (int i = 0; i < handlers.Length; ++i)
            {
				if(handlers[i] != null) handlers[i](param);
			}
        }
        
    }
}
