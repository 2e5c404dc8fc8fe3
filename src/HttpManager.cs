/*
 * Queues HttpEvent objects and drives them each frame. Update moves at most one queued event a
 * frame into the active list, calls Execute on every active event not yet over, and removes those
 * that are over. _timeOut is the shared limit, in seconds, that each event checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HttpManager : MonoSingleton<HttpManager>
{
    private Http_State_Enum _state;
    private Queue<HttpEvent> _events = new Queue<HttpEvent>();
    private List<HttpEvent> _actives = new List<HttpEvent>();

    public static float _timeOut = 8;

    void Awake()
    {
        _state = Http_State_Enum.E_Run;
    }

    public void AddHttpEvent(HttpEvent httpEvent)
    {
        _events.Enqueue(httpEvent);
    }

    /// <summary>
    /// Starts every queued request at once, for the quit: no frame follows it to dequeue them.
    /// </summary>
    public void SendAll()
    {
        while (_events.Count > 0)
        {
            _events.Dequeue().Execute();
        }
    }

    void Update()
    {
        if (_events.Count > 0 && _state == Http_State_Enum.E_Run)
        {
            HttpEvent nextEvent = _events.Dequeue();
            // An event without a success callback is dequeued and dropped without running.
            if (nextEvent != null && nextEvent._action != null)
            {
                _actives.Add(nextEvent);
            }
        }

        if (_actives.Count > 0)
        {
            int count = _actives.Count;
            for (int i = 0; i < count; i++)
            {
                HttpEvent httpEvent = _actives[i];

                if (httpEvent._eventState != HttpEvent_State_Enum.E_Over)
                {
                    httpEvent.Execute();
                }
                else
                {
                    // Stepping i and count back keeps the next element from being skipped. With
                    // three events and index 1 over, index 1 is checked again and now holds the
                    // former third event.
                    _actives.RemoveAt(i);
                    i--;
                    count--;
                }
            }
        }
    }
}
