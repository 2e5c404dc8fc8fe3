/*
 * Labels a reward row with its rank range. It shows one icon and count, for the first positive
 * reward amount in the data.
 */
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
        // A _minLevel of -1 marks a single rank, labelled with _maxLevel alone. Otherwise the
        // label shows the range from _minLevel to _maxLevel.
        if (rrd._minLevel == -1)
        {
            name = "第" + rrd._maxLevel + "名奖励";
        }
        else
        {
            name = "第" + rrd._minLevel + "~" + rrd._maxLevel + "名奖励";
        }
        this["name"].Set( name);
        // _displayRef must hold at least seven comma-separated integers, or the indexing or
        // int.Parse throws. The same holds for _description below.
        string[] item1 = rrd._displayRef.Split(',');
        int gold = int.Parse(item1[0]);
        int diamond = int.Parse(item1[1]);
        int material = int.Parse(item1[2]);
        int equip = int.Parse(item1[3]);
        int artifact = int.Parse(item1[4]);
        int hero = int.Parse(item1[5]);
        int skill = int.Parse(item1[6]);

        string[] item2 = rrd._description.Split(',');
        int goldId = int.Parse(item2[0]);
        int diamondId = int.Parse(item2[1]);
        int materialId = int.Parse(item2[2]);
        int equipId = int.Parse(item2[3]);
        int artifactId = int.Parse(item2[4]);
        int heroId = int.Parse(item2[5]);
        int skillId = int.Parse(item2[6]);

        // Only one reward is shown, checked in the fixed order gold, diamond, material, equipment,
        // artifact, hero, skill. For example, "0,50,3,0,0,0,0" shows the diamond icon with 50. If
        // all seven are zero, the icon and count keep whatever they showed before.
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
        else if (material > 0)
        {
            this["icon"].Set("随机材料包");
            this["count"].Set(material.ToString());
        }
        else if (equip > 0)
        {
            this["icon"].Set("icon1_4");
            this["count"].Set(equip.ToString());
        }
        else if (artifact > 0)
        {
            this["icon"].Set("Manual");
            this["count"].Set(artifact.ToString());
        }
        else if (hero > 0)
        {
            this["icon"].Set("icon1_5");
            this["count"].Set(hero.ToString());
        }
        else if (skill > 0)
        {
            this["icon"].Set("skilltree");
            this["count"].Set(skill.ToString());
        }
    }
}
