/*
 * Holds save-slot summaries and a snapshot of the player's run state. 存档基本信息 is a serializable
 * summary of one slot, and its mode property turns the 冒险模式 code into a factor. 临时存档 is a lazily
 * created singleton whose run fields match those of 玩家, so that 玩家.读档 can copy them across.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class 存档基本信息
{
    public string 角色名称;
    public int 角色等级;
    public int 等级;
    public int 寿命;
    public string 所在地图;
    public string 天赋;
    public int 冒险模式;
    public int[] 天赋数组 = new int[3];
    public 存档基本信息(string 角色名称, int 角色等级, int 等级, int 寿命 ,string 所在地图 ,string 天赋 ,int 冒险模式 ,int[] 天赋数组)
    {
        this.角色名称 = 角色名称;
        this.角色等级 = 角色等级;
        this.等级 = 等级;
        this.寿命 = 寿命;
        this.所在地图 = 所在地图;
        this.天赋 = 天赋;
        this.冒险模式 = 冒险模式;
        this.天赋数组 = 天赋数组;
    }
    /// <summary>
    /// Code 0 gives 0.2, 1 gives 1, 2 gives 0.3 and any other code gives 0. These are the same
    /// factors 玩家.评分 returns for 难度 0, 1 and 2.
    /// </summary>
    public float mode
    {
        get
        {
            if (冒险模式 == 0)
            {
                return 0.2f;
            }else if(冒险模式 == 1)
            {
                return 1f;
            }else if(冒险模式 == 2)
            {
                return 0.3f;
            }
            return 0;
        }
    }
}

public enum 测试用存档状态
{
    新增存档,
    ALL,
}
public class 临时存档 : 单例基类<临时存档>
{
    private 玩家 Player;
    /// <summary>
    /// Runs once, when 单例 is first read, so it keeps whatever 玩家.单例 returns at that moment.
    /// </summary>
    public override void Init()
    {
        Player = 玩家.单例;
    }
    public List<存档基本信息> 存档列表 = new List<存档基本信息>();
    public List<string> 地图名称 = new List<string>();
    
    public int[] 天赋数组 = new int[3];
    public int 玩家编号;

    public 测试用存档状态 存档状态 = 测试用存档状态.ALL ;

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

    public bool[] 卡池 = new bool[10];
}
