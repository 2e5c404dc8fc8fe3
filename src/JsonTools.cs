/*
 * Turns dictionaries decoded from server JSON into HttpPlayer, HttpRankPlayer and HttpReward
 * objects. Each field is read as value.ToString() and then parsed, so a JSON number and a numeric
 * JSON string give the same result. The registration, rank and reward conversions index their
 * required keys directly and throw KeyNotFoundException when one is absent. The login conversion
 * checks every key first and leaves unmatched fields as a new HttpPlayer holds them. The class
 * keeps no state, and each call builds a fresh object from its argument alone.
 */
using System.Collections.Generic;
using MiniJSON;

public class JsonTools
{
    /// <summary>
    /// Builds the player record right after registration. Only id, loginName and password are read,
    /// and all three are required. Every game field is set to its starting value, such as gold 0,
    /// gateLevel 1 and cengLevel 0, so nothing in the dictionary can override them.
    /// </summary>
    public static HttpPlayer ConvertJsonHttpPlayerRegister(Dictionary<string, object> values)
    {
        // int.Parse throws FormatException for a fractional value such as 3.5 and
        // OverflowException for a value outside the int range.
        int userId = int.Parse (values["id"].ToString());
        string loginName = values["loginName"].ToString();
        string password = values["password"].ToString();
        string nowTimeString = string.Empty;
        // nowTime is optional; without it systemTime stays the empty string.
        if(values.ContainsKey ("nowTime")) {
            nowTimeString = values["nowTime"].ToString();
        }

        return new HttpPlayer(){
            name = string.Empty,
            loginName = loginName,
            password = password,
            systemTime = nowTimeString,
            userId = userId,
            diamonds = 0,
            gold = new BigInteger("0", 10),
            artifactLv = string.Empty,
            artifactPoint= 0,
            crit = 0,
            equipment = string.Empty,
            heroDps = string.Empty,
            heroLevel = string.Empty,
            leadDps = string.Empty,
            regenerationTimes= 0,
            gateLevel= 1,
            cengLevel= 0,
            equipmentLv= string.Empty
        };
    }

    /// <summary>
    /// Each key is applied only when present, so a partial dictionary sets only those fields and
    /// the rest keep whatever a fresh HttpPlayer starts with. Server key names differ from field
    /// names in three places: nowTime goes to systemTime, bigLayer to gateLevel and smallLayer to
    /// cengLevel.
    /// </summary>
    public static HttpPlayer ConvertJsonHttpPlayerLogin(Dictionary<string, object> values)
    {
        HttpPlayer player = new HttpPlayer();
        
        if(values.ContainsKey("id"))
        {
            player.userId = int.Parse(values["id"].ToString());
        }
        if(values.ContainsKey("name"))
        {
            player.name = values["name"].ToString();
        }
        if(values.ContainsKey("loginName"))
        {
            player.loginName = values["loginName"].ToString();
        }
        if(values.ContainsKey("password"))
        {
            player.password = values["password"].ToString();
        }
        if(values.ContainsKey("gold"))
        {
            // Gold is built from its digit string in base 10 rather than through int.Parse.
            player.gold = new BigInteger (values["gold"].ToString(), 10);
        }
        if(values.ContainsKey("diamonds"))
        {
            player.diamonds = int.Parse(values["diamonds"].ToString());
        }
        if(values.ContainsKey("artifactPoint"))
        {
            player.artifactPoint = int.Parse(values["artifactPoint"].ToString());
        }
        if(values.ContainsKey("heroLevel"))
        {
            player.heroLevel = values["heroLevel"].ToString();
        }
        if(values.ContainsKey("equipment"))
        {
            player.equipment = values["equipment"].ToString();
        }
        if (values.ContainsKey("equipmentLv")) {
            player.equipmentLv = values["equipmentLv"].ToString();
        }
        if(values.ContainsKey("heroDps"))
        {
            player.heroDps = values["heroDps"].ToString();
        }
        if(values.ContainsKey("leadDps"))
        {
            player.leadDps = values["leadDps"].ToString();
        }
        if(values.ContainsKey("crit"))
        {
            player.crit = int.Parse(values["crit"].ToString());
        }
        if(values.ContainsKey("regenerationTimes"))
        {
            player.regenerationTimes = int.Parse(values["regenerationTimes"].ToString());
        }
        // artifactLv is the one field set explicitly when its key is missing, so it ends up as the
        // empty string instead of the HttpPlayer default.
        if(values.ContainsKey("artifactLv"))
        {
            player.artifactLv = values["artifactLv"].ToString();
        }
        else
        {
            player.artifactLv = string.Empty;
        }
        if(values.ContainsKey("nowTime"))
        {
            player.systemTime = values["nowTime"].ToString();
        }
        if(values.ContainsKey("bigLayer")) {
            player.gateLevel = int.Parse(values["bigLayer"].ToString());
        }
        if(values.ContainsKey("smallLayer")) {
            player.cengLevel = int.Parse(values["smallLayer"].ToString());
        }
        
        return player;
    }

    /// <summary>
    /// All twelve keys are required and all are parsed as int. A missing key or a bad number throws
    /// before the object is created, so no partly filled HttpRankPlayer is ever returned.
    /// </summary>
    public static HttpRankPlayer ConvertJsonHttpRankPlayer(Dictionary<string, object> values)
    {
        int rankId = int.Parse(values["rankId"].ToString());
        int userId = int.Parse(values["userId"].ToString());
        int rankLv = int.Parse(values["rankLv"].ToString());
        int srankLv = int.Parse(values["srankLv"].ToString());
        int status = int.Parse(values["status"].ToString());
        int point = int.Parse(values["point"].ToString());
        int totalPoint = int.Parse(values["totalPoint"].ToString());
        int straight = int.Parse (values ["straight"].ToString ());
        int upRank = int.Parse(values["upRank"].ToString());
        int downRank = int.Parse(values["downRank"].ToString());
        int win = int.Parse(values["win"].ToString());
        int lose = int.Parse(values["lose"].ToString());
        return new HttpRankPlayer(){rankId = rankId, 
            userId = userId, 
            rankLv = rankLv, 
            srankLv = srankLv, 
            status = status, 
            point = point, 
            totalPoint = totalPoint, 
            straight = straight, 
            upRank = upRank, 
            downRank = downRank, 
            win = win, 
            lose = lose
        };
    }

    /// <summary>
    /// Requires id, valueName, displayRef, dispOrder and enumId; description is optional and
    /// defaults to the empty string.
    /// </summary>
    public static HttpReward ConvertJsonHttpReward(Dictionary<string, object> values)
    {
        int id = int.Parse(values["id"].ToString());
        string valueName = values["valueName"].ToString();
        string displayRef = values["displayRef"].ToString();
        int dispOrder = int.Parse(values["dispOrder"].ToString());
        int enumId = int.Parse(values["enumId"].ToString());
        string description = string.Empty;
        if(values.ContainsKey("description"))
        {
            description = values["description"].ToString();
        }

        return new HttpReward()
        {
            id = id,
            valueName = valueName,
            displayRef = displayRef,
            dispOrder = dispOrder,
            enumId = enumId,
            description = description
        };
    }

}
