/*
 * A publish/subscribe hub that maps message names to lists of MessageEvent delegates. Listeners
 * register under a string key or a Message_Type_Enum, whose ToString text becomes the key, so both
 * forms share one dictionary. SendMessage wraps its arguments in a MessageInfo and calls every
 * listener registered under that name. Initialize must run before use because it creates the
 * dictionary.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
/// <summary>
/// Message Center
/// </summary>
public class MessageManager : Singleton<MessageManager>
{
    /// <summary>
    /// Keys are message names; with the enum overloads the key is the member name, such as
    /// "E_HP_Change".
    /// </summary>
    private Dictionary<string, List<UIDefine.MessageEvent>> events;

    protected override void Initialize()
    {
        base.Initialize();
        events = new Dictionary<string, List<UIDefine.MessageEvent>>();
    }

    /// <summary>
    /// Get event delegate list
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public List<UIDefine.MessageEvent> GetListEventsByKey(string key)
    {
        // Side effect: looking up a missing key inserts an empty list for it.
        List<UIDefine.MessageEvent> tmpList = null;
        if (events.ContainsKey(key))
        {
            return events[key];
        }
        tmpList = new List<UIDefine.MessageEvent>();
        events.Add(key, tmpList);
        return tmpList;
    }

    /// <summary>
    /// Add Listener
    /// </summary>
    /// <param name="key"></param>
    /// <param name="ev"></param>
    public void AddListener(string key, UIDefine.MessageEvent ev)
    {
        var tmpList = GetListEventsByKey(key);
        // A delegate already in the list is not added twice, so registering the same handler again
        // has no effect.
        if (!tmpList.Contains(ev))
        {
            tmpList.Add(ev);
        }
    }

    public void AddListener(UIDefine.Message_Type_Enum type, UIDefine.MessageEvent ev)
    {
        AddListener(type.ToString(), ev);
    }

    /// <summary>
    /// Remove Listener
    /// </summary>
    /// <param name="key"></param>
    /// <param name="ev"></param>
    public void RemoveListener(string key, UIDefine.MessageEvent ev)
    {
        List<UIDefine.MessageEvent> tmpList = GetListEventsByKey(key);
        if (tmpList.Contains(ev))
        {
            tmpList.Remove(ev);
        }

        // The key is dropped once its list is empty. Removing from an unknown key creates the
        // entry in GetListEventsByKey and deletes it here.
        if (tmpList.Count == 0)
        {
            events.Remove(key);
        }
    }

    public void RemoveListener(UIDefine.Message_Type_Enum type, UIDefine.MessageEvent ev)
    {
        RemoveListener(type.ToString(), ev);
    }

    public void RemoveAllListener()
    {
        events.Clear();
    }

    /// <summary>
    /// Send Message
    /// </summary>
    /// <param name="mess"></param>
    public void SendMessage(MessageInfo mess)
    {
        _SendMessage(mess);
    }

    public void SendMessage(string name, object sender)
    {
        _SendMessage(new MessageInfo(name, sender));
    }

    public void SendMessage(string name, object sender, object content)
    {
        _SendMessage(new MessageInfo(name, sender, content));
    }

    public void SendMessage(string name, object sender, object content, params object[] objs)
    {
        _SendMessage(new MessageInfo(name, sender, content, objs));
    }

    private void _SendMessage(MessageInfo mess)
    {
        // Sending checks ContainsKey first so it never creates empty entries.
        if (this.events == null || !events.ContainsKey(mess.Name))
        {
            return;
        }
        List<UIDefine.MessageEvent> tmpList = this.GetListEventsByKey(mess.Name);
        // Count is reread each pass, so listeners added during dispatch are also called in this
        // send.
        for (int i = 0; i < tmpList.Count; i++)
        {
            UIDefine.MessageEvent ev = tmpList[i];
            // Null entries are skipped rather than invoked.
            if (ev != null)
            {
                ev(mess);
            }
        }
    }
}
