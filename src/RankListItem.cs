/*
 * Fills one ranking row with the player's position, name, layer count and a colour chosen by the
 * caller.
 */
using UnityEngine;

public class RankListItem : BaseUI
{
    override protected void OnAwake()
    {
        base.OnAwake();
    }

    override protected void OnRelease()
    {
        base.OnRelease();
    }

    public void BuildSelf(int index,RankPlayerData rpd,Color color)
    {
        this["index"].Set(index.ToString());
        this["name"].Set(rpd._name);
        this["num"].Set(rpd._layerNum.ToString());
        this["color"].Set(color);
    }
}
