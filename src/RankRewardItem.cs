using UnityEngine;

public class RankRewardItem : BaseUI
{
    override protected void OnAwake()
    {
        base.OnAwake();
    }

    override protected void OnRelease()
    {
        base.OnRelease();
    }

    public void BuildSelf(RankRewardData rrd)
    {
        string name = string.Empty;
        if (rrd._minLevel == -1)
        {
            name = "第" + rrd._maxLevel + "名奖励";
        }
        else
        {
            name = "第" + rrd._minLevel + "~" + rrd._maxLevel + "名奖励";
        }
        this["name"].Set( name);
        string[] item1 = rrd._displayRef.Split(',');
        int gold = int.Parse(item1[0]);
        int diamond = int.Parse(item1[1]);
        int skill = int.Parse(item1[2]);
        int can = int.Parse(item1[3]);
        int artifact = int.Parse(item1[4]);
        int equipment = int.Parse(item1[5]);
        int hero = int.Parse(item1[6]);

        string[] item2 = rrd._description.Split(',');
        int gold2 = int.Parse(item2[0]);
        int diamond2 = int.Parse(item2[1]);
        int skill2 = int.Parse(item2[2]);
        int can2 = int.Parse(item2[3]);
        int artifact2 = int.Parse(item2[4]);
        int equipment2 = int.Parse(item2[5]);
        int hero2 = int.Parse(item2[6]);

        if (gold > 0)
        {
            this["icon"].Set("gold2");
            this["count"].Set(gold.ToString());
        }
        else if (diamond > 0)
        {
            this["icon"].Set("diamond");
            this["count"].Set(diamond.ToString());
        }
        else if (skill > 0)
        {
            this["icon"].Set("随机材料包");
            this["count"].Set(skill.ToString());
        }
        else if (can > 0)
        {
            this["icon"].Set("icon1_4");
            this["count"].Set(can.ToString());
        }
        else if (artifact > 0)
        {
            this["icon"].Set("Manual");
            this["count"].Set(artifact.ToString());
        }
        else if (equipment > 0)
        {
            this["icon"].Set("icon1_5");
            this["count"].Set(equipment.ToString());
        }
        else if (hero > 0)
        {
            this["icon"].Set("skilltree");
            this["count"].Set(hero.ToString());
        }
    }
}
