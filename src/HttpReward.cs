/*
 * Holds one reward's six values as public fields, without table or column attributes.
 */
using DB;

/// <summary>
/// 服务器返回的Rewards
/// </summary>
public class HttpReward
{
    public HttpReward()
    {
    }
    public int id;
    public string valueName;
    public string displayRef;
    public int dispOrder;
    public int enumId;
    public string description;
}
