using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saves live in PlayerPrefs as JsonUtility JSON of 临时存档, one key per save name.
/// </summary>
public static class 存档类
{
    /// <summary>
    /// Copies 玩家 into 临时存档.单例 field by field, the mirror of 玩家.读档, and stores it under 名称.
    /// </summary>
    public static void 存档(string 名称)
    {
        玩家 p = 玩家.单例;
        临时存档 w = 临时存档.单例;

        w.当前修为 = p.当前修为;

        w.每天增加修为 = p.每天增加修为;

        w.玩家角色 = p.玩家角色;

        w.玩家抽卡 = p.玩家抽卡;

        w.突破相关 = p.突破相关;

        w.所在地图 = p.所在地图;

        w.冒险模式 = p.冒险模式;

        w.经验 = p.经验;

        w.经验上限 = p.经验上限;

        w.难度 = p.难度;

        w.敌人类型概率 = p.敌人类型概率;

        w.黄金 = p.黄金;

        w.武器背包 = p.武器背包;
        w.消耗品背包 = p.消耗品背包;
        w.材料背包 = p.材料背包;
        w.功法背包 = p.功法背包;

        w.市场武器列表 = p.市场武器列表;
        w.市场消耗品列表 = p.市场消耗品列表;
        w.市场材料列表 = p.市场材料列表;
        w.市场功法列表 = p.市场功法列表;

        w.卡池 = p.卡池;

        PlayerPrefs.SetString(名称, JsonUtility.ToJson(w));
    }

    public static void 删档(string 名称)
    {
        PlayerPrefs.DeleteKey(名称);
    }

    /// <summary>
    /// Adds the current character to 数据.单例.已故角色列表 and stores the list under its own key, so it
    /// outlives the deleted save.
    /// </summary>
    public static void 更新已故列表()
    {
        角色 r = 玩家.单例.玩家角色;
        数据.单例.已故角色列表.Add(new 已故角色(r.名称, r.大境界名称, r.年龄, 玩家.单例.评分));
        已故角色记录 记录 = new 已故角色记录();
        记录.列表 = 数据.单例.已故角色列表;
        PlayerPrefs.SetString("已故角色", JsonUtility.ToJson(记录));
    }
}

[System.Serializable]
public class 已故角色
{
    public string 名称;
    public string 大境界名称;
    public string 年龄;
    public double 评分;
    public 已故角色(string 名称, string 大境界名称, string 年龄, double 评分)
    {
        this.名称 = 名称;
        this.大境界名称 = 大境界名称;
        this.年龄 = 年龄;
        this.评分 = 评分;
    }
}

/// <summary>
/// JsonUtility stores objects, not bare lists, so the deceased list is kept inside this holder.
/// </summary>
[System.Serializable]
public class 已故角色记录
{
    public List<已故角色> 列表;
}
