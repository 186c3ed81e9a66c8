/*
 * Runtime player state as a scene singleton: cultivation, map, difficulty, gold, inventories,
 * market stock and card pool. 初始化玩家属性 resets a new run, 读档 takes everything from a 临时存档, and the
 * two 入包 methods add items, stacking matching entries. 角色, 抽卡 and 突破 read 所在地图, 冒险模式 and 玩家角色 from
 * here.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class 玩家 : 单例模式<玩家>
{
    public long 当前修为;

    public long 每天增加修为;

    public 角色 玩家角色;

    public 抽卡 玩家抽卡;

    public 突破 突破相关;

    public int 所在地图;

    public bool 冒险模式;

    public long 经验;

    public long 经验上限;

    public int 难度;

    public float[] 敌人类型概率;

    public long 黄金;

    public List<武器> 武器背包;

    public List<消耗品> 消耗品背包;

    public List<材料> 材料背包;

    public List<功法> 功法背包;

    public List<武器> 市场武器列表;
    public List<消耗品> 市场消耗品列表;
    public List<材料> 市场材料列表;
    public List<功法> 市场功法列表;

    public bool[] 卡池;

    public string 所在地图名称
    {
        get
        {
            return 数据.单例.地图名称[所在地图];
        }
    }
    public string 难度名称
    {
        get
        {
            string[] r = new string[3] { "简单", "普通", "困难" };
            return r[难度];
        }
    }
    /// <summary>
    /// 难度 0 gives 0.2, 1 gives 1, and any other value gives 0.3.
    /// </summary>
    public double 评分
    {
        get
        {
            if (难度 == 0)
            {
                return 0.2;
            }
            else if (难度 == 1)
            {
                return 1;
            }
            return 0.3;
        }
    }

    /// <summary>
    /// Leaves 玩家角色, 玩家抽卡, 突破相关, 难度 and the market lists untouched; all ten card-pool slots start
    /// true.
    /// </summary>
    public void 初始化玩家属性()
    {
        所在地图 = 0;

        经验 = 0;

        经验上限 = 0;

        当前修为 = 0;

        每天增加修为 = 0;

        冒险模式 = false;

        黄金 = 0;

        武器背包 = new List<武器>();
        消耗品背包 = new List<消耗品>();
        材料背包 = new List<材料>();
        功法背包 = new List<功法>();

        卡池 = new bool[10];
        for (int i = 0; i < 10; i++)
        {
            卡池[i] = true;
        }
    }
    /// <summary>
    /// Assigns references, so the lists and objects stay shared with the 临时存档 rather than copied.
    /// </summary>
    public void 读档(临时存档 w)
    {
        当前修为 = w.当前修为;

        每天增加修为 = w.每天增加修为;

        玩家角色 = w.玩家角色;

        玩家抽卡 = w.玩家抽卡;

        突破相关 = w.突破相关;

        所在地图 = w.所在地图;

        冒险模式 = w.冒险模式;

        经验 = w.经验;

        经验上限 = w.经验上限;

        难度 = w.难度;

        敌人类型概率 = w.敌人类型概率;

        黄金 = w.黄金;

        武器背包 = w.武器背包;
        消耗品背包 = w.消耗品背包;
        材料背包 = w.材料背包;
        功法背包 = w.功法背包;

        市场武器列表 = w.市场武器列表;
        市场消耗品列表 = w.市场消耗品列表;
        市场材料列表 = w.市场材料列表;
        市场功法列表 = w.市场功法列表;

        卡池 = w.卡池;
    }
    /// <summary>
    /// Adds v to every stack with the same kind, quality and type. If none matches, c itself gets
    /// 数量 v and is appended, so the caller's object becomes the stack.
    /// </summary>
    public void 材料入包(材料 c,int v = 1)
    {
        bool a = false;
        for (int i = 材料背包.Count, j = 0; j < i; j++)
        {
            if (材料背包[j].材料种类 == c.材料种类 && 材料背包[j].品质 == c.品质 && 材料背包[j].类型 == c.类型)
            {
                材料背包[j].数量 += v;
                a = true;
            }
        }
        if (!a)
        {
            c.数量 = v;
            材料背包.Add(c);
        }
    }
    /// <summary>
    /// Pills (种类 1) are never merged: each is appended as its own entry and v is ignored. Other
    /// kinds merge the same way as in 材料入包.
    /// </summary>
    public void 消耗品入包(消耗品 c,int v =1)
    {
        if (c.种类 == 1)
        {
            消耗品背包.Add(c);
            return;
        }
        bool a = false;
            for (int i = 消耗品背包.Count, j = 0; j < i; j++)
            {
                if (消耗品背包[j].种类 == c.种类 && 消耗品背包[j].品质 == c.品质 && 消耗品背包[j].类型 == c.类型)
                {
                    消耗品背包[j].数量 += v;
                    a = true;
                }
            }
            if (!a)
            {
                c.数量 = v;
                消耗品背包.Add(c);
            }
    }
}
