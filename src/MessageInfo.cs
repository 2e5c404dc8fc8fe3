/*
 * A named message with a sender, optional content and a string-to-object map of extra values that
 * is created on first use. The indexer returns null for a missing key, and a set overwrites an
 * existing key. Enumeration yields the stored pairs, or nothing if no map exists yet. The params
 * constructor and the copy constructor both fill the map through the indexer.
 */
using System.Collections.Generic;
using System.Collections;

public class MessageInfo : IEnumerable<KeyValuePair<string, object>>
{

    public MessageInfo(string name, object sender)
    {
        Name = name;
        Sender = sender;
    }

    public MessageInfo(string name, object sender, object content)
    {
        Name = name;
        Sender = sender;
        Content = content;
    }

    /// <summary>
    /// objects 中的每个字典自动解开为键值
    /// </summary>
    public MessageInfo(string name, object sender, object content, params object[] objects)
    {
        Name = name;
        Sender = sender;
        Content = content;

        for (int i = 0; i < objects.Length; i++)
        {
            // Every element must be a Dictionary<string, object>: 'as' yields null for anything
            // else, and the foreach then throws; later dictionaries overwrite earlier keys.
            var dict = objects[i] as Dictionary<string, object>;

            foreach (KeyValuePair<string, object> kv in dict)
            {
                this[kv.Key] = kv.Value;
            }
        }
    }

    /// <summary>
    /// 复制mess, 共用数据
    /// </summary>
    public MessageInfo(MessageInfo mess)
    {
        Name = mess.Name;
        Sender = mess.Sender;
        Content = mess.Content;

        // The copy gets its own map holding the same value objects, so a later set on one message
        // does not change the other's entries.
        if (mess.values != null)
        {
            foreach (var kv in mess.values)
            {
                this[kv.Key] = kv.Value;
            }
        }
    }

    public string Name { get; private set; }

    public object Sender { get; private set; }

    public object Content { get; private set; }

    public Dictionary<string, object> values;

    public object this[string key]
    {
        get
        {
            // Even a read creates the empty map, so after any indexer access values is no longer
            // null.
            if (values == null)
            {
                values = new Dictionary<string, object>();
            }
            if (values.ContainsKey(key))
            {
                return values[key];
            }
            return null;
        }
        set
        {
            if (values == null)
            {
                values = new Dictionary<string, object>();
            }

            if (values.ContainsKey(key))
            {
                values[key] = value;
            }
            else
            {
                values.Add(key, value);
            }
        }
    }

    public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
    {
        if (values != null)
            foreach (KeyValuePair<string, object> kvp in values)
                yield return kvp;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
