/*
 * Defines the game's character and item models and the 数据 scene singleton that loads their tables.
 * 数据.Init parses XML from Resources into talent, gacha and breakthrough node lists and builds
 * material objects. The item constructors read 数据.单例 for frame and glow image names. Enemy 角色, 突破
 * and 抽卡.初始化抽卡概率 read 玩家.单例's map or character, so both singletons must be ready before any of
 * these is built. Stat ranges are stored as strings split on ',' or '-' and rolled with Unity's
 * Random.Range, whose int form excludes the upper bound.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
/// <summary>
/// A talent entry: colour strings come from the caller and the remaining fields from the XML node.
/// </summary>
[System.Serializable]
public class 天赋 
{
    public int 编号;
    public string 色号;
    public string 名称;
    public string 介绍;
    public string 文字色号;

    /// <summary>
    /// Attributes are read by position: 0 number, 1 name, 2 description.
    /// </summary>
    public 天赋(string 色号, string 文字色号, XmlNode n)
    {
        编号 = int.Parse(n.Attributes[0].Value);
        this.色号 = 色号;
        名称 = n.Attributes[1].Value;
        介绍 = n.Attributes[2].Value;
        this.文字色号 = 文字色号;
    }
}
/// <summary>
/// A combatant, either the player (type 100) or an enemy rolled from the current map and a card
/// colour. Stats live in private fields, and the public properties apply clamps, talent bonuses and
/// weapon bonuses.
/// </summary>
[System.Serializable]
public class 角色 
{
    /// <summary>
    /// Display kind: 玩家 for the player, otherwise the enemy kind name, which is also copied into
    /// 名称.
    /// </summary>
    public string 角色类型;

    /// <summary>
    /// Enemy kind index 0–2 into 敌人类型名称: 0 beast, 1 divine beast, 2 cultivator. It stays 0 for the
    /// player.
    /// </summary>
    public int 角色类型2;

    public string 名称;

    [SerializeField]
    private int _血量;

    [SerializeField]
    private int _血量上限;

    [SerializeField]
    private int _灵力;

    [SerializeField]
    private int _灵力上限;

    [SerializeField]
    private int _战力;

    [SerializeField]
    private int _速度;

    /// <summary>
    /// Lifespan and age are counted in months, and the 年龄 and 寿命 properties format them as years
    /// and months.
    /// </summary>
    public int _寿命;

    public int _年龄;

    public int 大境界;

    public int 小境界;

    /// <summary>
    /// Equipment is null when absent; 战力 adds the weapon's bonus.
    /// </summary>
    public 武器 武器;

    public 功法 功法;

    public 消耗品 灵石;

    /// <summary>
    /// Rolled from field 6 of the enemy table and tripled for divine beasts; it stays 0 for the
    /// player.
    /// </summary>
    public int 奖励;

    /// <summary>
    /// Talent numbers; 血量上限 checks this list for 9, 31, 46 and 50.
    /// </summary>
    public List<int> 天赋 = new List<int>();
    public string 年龄
    {
        get
        {
            // _年龄 181 gives 181 / 12 = 15 and 181 % 12 = 1, so the result is "15岁1个月".
            return string.Format("{0}岁{1}个月", Mathf.FloorToInt(_年龄 / 12), _年龄 % 12);
        }
    }
    public string 寿命
    {
        get
        {
            return string.Format("{0}岁{1}个月", Mathf.FloorToInt(_寿命 / 12), _寿命 % 12);
        }
    }

    private string[] 敌人类型名称 = new string[3] { "野兽", "神兽", "修仙者" };
    /// <summary>
    /// Rows are card colours and columns are the chances of beast, divine beast and cultivator.
    /// Each row sums to 1, and 生成角色类型 walks it cumulatively.
    /// </summary>
    private float[,] 卡片颜色_敌人类型几率 = new float[3, 3]
    {
        {0.9f,0f,0.1f },
        {0.85f,0.05f,0.1f },
        {0.7f,0.2f,0.1f }
    };
    /// <summary>
    /// Indexed [map 0–8, card colour 0–2, field]. Fields 0 HP, 1 战力, 2 灵力, 3 速度 and 6 reward are
    /// "min,max" ranges with max exclusive; 4 and 5 are the quality and type passed to 功法 and 武器; 7
    /// is the major realm. HP and 战力 bounds beyond int (map 7 colour 2, map 8) are held at int.MaxValue,
    /// as are the stats multiplied below.
    /// </summary>
    private string[,,] 地图_卡片颜色_类型 = new string[9, 3, 8]
    {
        {
            {"5,25","1,3","0,0","1,10","2,0","2,0","10,40","0" },
            {"30,80","3,8","0,0","11,30","3,0","3,0","50,200","1" },
            {"100,800","10,80","1,8","31,60","1,1","1,1","300,1200","2" }

        },

        {
            {"100,800","10,80","1,8","31,60","1,1","1,1","50,200","2" },
            {"400,1600","40,160","4,16","61,101","1,1","2,1","250,1000","3" },
            {"1000,8000","100,800","10,80","101,151","2,1","3,1","1500,6000","4" }

        },

        {
            {"1000,8000","100,800","10,80","101,151","2,1","3,1","250,1000","4" },
            {"4000,16000","400,1600","40,160","151,211","2,1","1,2","1250,5000","5" },
            {"10000,80000","1000,8000","100,800","211,301","3,1","2,2","7500,30000","6" }

        },

        {
            {"10000,80000","1000,8000","100,800","211,301","3,1","1,2","1250,5000","6" },
            {"40000,160000","4000,16000","400,1600","301,451","3,1","2,2","6250,25000","7" },
            {"100000,800000","10000,80000","1000,8000","451,601","4,1","3,2","30000,150000","8" }

        },

        {
            {"100000,800000","10000,80000","1000,8000","451,601","4,1","3,2","6250,25000","8" },
            {"400000,1600000","40000,160000","4000,16000","601,1001","1,2","1,3","30000,150000","9" },
            {"1000000,8000000","100000,800000","10000,80000","1001,1501","2,2","2,3","150000,750000","10" }

        },

        {
            {"1000000,8000000","100000,800000","10000,80000","601,1001","1,2","1,3","30000,150000","9" },
            {"4000000,16000000","400000,1600000","40000,160000","1001,1501","2,2","2,3","150000,750000","10" },
            {"10000000,80000000","1000000,8000000","100000,800000","1501,2501","3,2","3,3","750000,3000000","11" }

        },

        {
            {"10000000,80000000","1000000,8000000","100000,800000","1001,1501","2,2","2,3","150000,750000","10" },
            {"40000000,160000000","4000000,16000000","400000,1600000","1501,2501","3,2","3,3","750000,3000000","11" },
            {"100000000,800000000","10000000,80000000","1000000,8000001","2501,4001","4,2","4,3","3000000,15000000","12" }

        },

        {
            {"100000000,800000000","10000000,80000000","1000000,8000000","4001,5001","0,3","0,4","750000,3000000","13" },
            {"400000000,1600000000","40000000,160000000","4000000,16000000","5001,7001","1,3","1,4","3000000,15000000","14" },
            {"1000000000,8000000000","100000000,800000000","10000000,80000000","7001,10001","2,3","2,4","15000000,75000000","15" }

        },

        {
            {"1000000000,8000000000","100000000,800000000","10000000,80000000","7001,10001","2,3","2,4","3000000,15000000","15" },
            {"4000000000,16000000000","400000000,160000000","40000000,160000000","10000,20000","3,3","3,4","15000000,75000000","16" },
            {"10000000000,80000000000","1000000000,8000000000","100000000,800000000","20000,100000","4,3","4,4","75000000,300000000","17" }

        }
    };
    /// <summary>
    /// 类型 100 builds the player. Any other value must be a card colour 0–2, used as the row of both
    /// tables together with the current map 玩家.单例.所在地图.
    /// </summary>
    public 角色(int 类型)
    {
        if (类型 == 100)
        {
            角色类型 = "玩家";
            // The name is a random number from 30 to 100 followed by 娃, since the int Range
            // excludes 101.
            名称 = Random.Range(30, 101).ToString()+"娃";
            _血量上限 = Random.Range(30, 101);
            _血量 = _血量上限;
            _灵力 = 0;
            _灵力上限 = 0;
            _战力 = Random.Range(3, 11);
            _速度 = Random.Range(10, 21);
            // Lifespan is 360–1212 months, i.e. 30 to 101 years, and age starts at 181 months.
            _寿命 = Random.Range(360, 1213);
            _年龄 = 181;
            大境界 = 0;
            小境界 = 0;
            武器 = null;
            功法 = null;
            灵石 = null;
            // Returning here skips every enemy roll, so 角色类型2 and 奖励 keep their default 0.
            return;
        }
        // The kind is rolled first because 角色类型 and the kind bonuses below depend on it.
        角色类型2 = 生成角色类型(类型);
        角色类型 = 敌人类型名称[角色类型2];
        名称 = 角色类型;
        // Bounds are parsed as long and held at int.MaxValue before the int cast, so table entries
        // above int do not overflow the cast. For example, map 0 colour 1 reads "30,80" and rolls
        // 30–79.
        _血量上限 = Random.Range((int)System.Math.Min(long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 0].Split(',')[0]), int.MaxValue), (int)System.Math.Min(long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 0].Split(',')[1]), int.MaxValue));
        _血量 = _血量上限;
        // Spiritual power, speed and reward are parsed directly as int, unlike HP and 战力.
        _灵力 = Random.Range(int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 2].Split(',')[0]), int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 2].Split(',')[1]));
        _灵力上限 = _灵力;
        _战力 = Random.Range((int)System.Math.Min(long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 1].Split(',')[0]), int.MaxValue), (int)System.Math.Min(long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 1].Split(',')[1]), int.MaxValue));
        _速度 = Random.Range(int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 3].Split(',')[0]), int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 3].Split(',')[1]));
        // Enemies get a lifespan of 360–9999 months whatever the map.
        _寿命 = Random.Range(360, 10000);
        _年龄 = 181;
        大境界 = int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 7]);
        小境界 = 0;
        灵石 = null;
        奖励 = Random.Range(int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 6].Split(',')[0]), int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 6].Split(',')[1]));
        // Beasts multiply HP by 2–4 (Range excludes 5), held at int.MaxValue, and carry neither a
        // weapon nor a 功法.
        if (角色类型2 == 0)
        {
            _血量上限 = (int)System.Math.Min((long)_血量上限 * Random.Range(2, 5), int.MaxValue);
            _血量 = _血量上限;
            武器 = null;
            功法 = null;
        }
        else if (角色类型2 == 1)
        {
            // Divine beasts get HP ×4–10, 灵力, 战力 and 速度 ×2–4, triple reward, and a 功法 from field 4.
            _血量上限 = (int)System.Math.Min((long)_血量上限 * Random.Range(4, 11), int.MaxValue);
            _血量 = _血量上限;
            _灵力上限 = (int)System.Math.Min((long)_灵力上限 * Random.Range(2, 5), int.MaxValue);
            _灵力 = _灵力上限;
            _战力 = (int)System.Math.Min((long)_战力 * Random.Range(2, 5), int.MaxValue);
            _速度 *= Random.Range(2, 5);
            奖励 *= 3;
            武器 = null;
            功法 = new 功法(int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 4].Split(',')[0]), int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 4].Split(',')[1]));
        }
        else
        {
            // Cultivators: Range(0, 100) yields 0–99 and values 0–30 pass, so a weapon built from
            // field 5 appears with a 31% chance. A 功法 built from field 4 is always given.
            武器 = Random.Range(0, 100) <= 30 ? new 武器(int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 5].Split(',')[0]), int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 5].Split(',')[1])) : null;
            功法 = new 功法(int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 4].Split(',')[0]), int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 4].Split(',')[1]));
        }
    }
    /// <summary>
    /// Reads are clamped to the raw _血量上限, not to the talent-adjusted 血量上限, and the setter stores
    /// values without any clamp.
    /// </summary>
    public int 血量
    {
        get
        {
            if (_血量 > _血量上限)
            {
                return _血量上限;
            }
            return _血量;
        }
        set
        {
            _血量 = value;
        }
    }
    /// <summary>
    /// Adds a talent percentage: 9 gives −30%, 31 gives +30%, 46 and 50 give +50% each, and they
    /// are summed. For example, base 100 with talents 31 and 46 gives p = 0.8 and a result of 100 +
    /// 80 = 180. The setter writes the base value.
    /// </summary>
    public int 血量上限
    {
        get
        {
            float p = 0;
            int[] t = { 9, 31, 46, 50 };
            float[] c = { -0.3f, 0.3f, 0.5f, 0.5f };
            for (int i = 0; i < 4; i++)
            {
                if (天赋.Contains(t[i]))
                {
                   p += c[i];
                }
            }
            return _血量上限+ (int)Mathf.Round(_血量上限 * p);
        }
        set
        {
            _血量上限 = value;
        }
    }
    public int 灵力
    {
        get
        {
            return _灵力;
        }
        set
        {
            _灵力 = value;
        }
    }
    public int 灵力上限
    {
        get
        {
            if (_灵力 > _灵力上限)
            {
                return _灵力上限;
            }
            return _灵力上限;
        }
        set
        {
            _灵力上限 = value;
        }
    }
    /// <summary>
    /// Adds the equipped weapon's 伤害加成, summed in long and held at int.MaxValue.
    /// </summary>
    public int 战力
    {
        get
        {
            if (武器 != null)
            {
                return (int)System.Math.Min((long)_战力 + 武器.伤害加成, int.MaxValue);
            }

            return _战力;
        }
        set
        {
            _战力 = value;
        }
    }
    public int 速度
    {
        get
        {
            return _速度;
        }
        set
        {
            _速度 = value;
        }
    }
    /// <summary>
    /// 大境界 indexes the eighteen names, so it must be 0–17.
    /// </summary>
    public string 大境界名称
    {
        get
        {
            return 数据.单例.大境界名称数组[大境界];
        }
    }
    /// <summary>
    /// Chooses the stage-name list by major realm: 0–1 use the ten 阶 names, 2–8 the four stages,
    /// and 9–16 the ten 品 names. 小境界 must fit the chosen list, and realm 17 gives an empty string.
    /// </summary>
    public string 小境界名称
    {
        get
        {
            if (大境界 <= 1)
            {
                return 数据.单例.小境界名称数组1[小境界];
            }
            else if (大境界 <= 8)
            {
                return 数据.单例.小境界名称数组2[小境界];
            }
            else if (大境界 <= 16)
            {
                return 数据.单例.小境界名称数组3[小境界];
            }
            return "";
        }
    }
    /// <summary>
    /// Rolls a in [0, 1] and walks the colour's row cumulatively. For example, colour 1 with a =
    /// 0.87: after beast b is 0.85, and after divine beast b is 0.90 ≥ a, so 1 is returned. If
    /// float rounding leaves a above the row's sum, the method returns 0.
    /// </summary>
    private int 生成角色类型(int 类型)
    {
        float a = Random.Range(0, 1f);
        float b = 0;
        for (int i = 0; i < 3; i++)
        {
            b += 卡片颜色_敌人类型几率[类型, i];
            if (a <= b)
            {
                return i;
            }
        }
        return 0;
    }
    /// <summary>
    /// True only when age strictly exceeds lifespan; equal values return false.
    /// </summary>
    public bool 寿元耗尽()
    {
        if (_年龄 > _寿命)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
/// <summary>
/// Breakthrough threshold and reward ranges, read by position from an XML node and tripled at the
/// last minor stage of a realm.
/// </summary>
[System.Serializable]
public class 突破 
{
    public long 突破所需修为;
    public int 突破基本值;

    public int 血量奖励1;

    public int 血量奖励2;

    public int 攻击力奖励1;

    public int 攻击力奖励2;

    public int 灵力奖励1;

    public int 灵力奖励2;

    public int 速度奖励1;

    public int 速度奖励2;

    public int 寿命奖励1;

    public int 寿命奖励2;

    /// <summary>
    /// Reads 玩家.单例.玩家角色, which must already be set. m is 3 when a realm from 2 to 8 is at 小境界 3,
    /// the last of its four stages, or when any other realm is at 小境界 9, the last of ten; otherwise
    /// m is 1. Attributes 2–6 are "min-max" pairs, so "10-20" at m = 3 gives 30 and 60.
    /// </summary>
    public 突破(XmlNode n)
    {
        int m = 1;
        if (玩家.单例.玩家角色.大境界 > 1 && 玩家.单例.玩家角色.大境界 <= 8)
        {
            if (玩家.单例.玩家角色.小境界 == 3)
            {
                m = 3;
            }
        }
        else if (玩家.单例.玩家角色.小境界 == 9)
        {
            m = 3;
        }
        突破所需修为 = long.Parse(n.Attributes[0].Value) * m;
        突破基本值 = int.Parse(n.Attributes[1].Value) * m;
        血量奖励1 = int.Parse(n.Attributes[2].Value.Split('-')[0]) * m;
        血量奖励2 = int.Parse(n.Attributes[2].Value.Split('-')[1]) * m;
        攻击力奖励1 = int.Parse(n.Attributes[3].Value.Split('-')[0]) * m;
        攻击力奖励2 = int.Parse(n.Attributes[3].Value.Split('-')[1]) * m;
        灵力奖励1 = int.Parse(n.Attributes[4].Value.Split('-')[0]) * m;
        灵力奖励2 = int.Parse(n.Attributes[4].Value.Split('-')[1]) * m;
        速度奖励1 = int.Parse(n.Attributes[5].Value.Split('-')[0]) * m;
        速度奖励2 = int.Parse(n.Attributes[5].Value.Split('-')[1]) * m;
        寿命奖励1 = int.Parse(n.Attributes[6].Value.Split('-')[0]) * m;
        寿命奖励2 = int.Parse(n.Attributes[6].Value.Split('-')[1]) * m;
    }
}
/// <summary>
/// A weapon rolled from quality p and type l; its name, glow and frame come from tables indexed by
/// these two values.
/// </summary>
[System.Serializable]
public class 武器 
{
    public string 名称;

    public int 伤害加成;

    public int 耐久度;

    public int 耐久度上限;

    public int 韧性;

    public int 韧性上限;

    public long 价值;

    public int 品质;

    public int 类型;

    public string 底图;

    public bool 发光;

    public string 发光图;

    public string 图标;

    public string[] 品质名称 = new string[5] { "次品", "下品", "中品", "上品", "极品" };
    public string[] 类型名称 = new string[5] { "利器", "名器", "灵器", "仙器", "神器" };
    /// <summary>
    /// Per-type "min-max" ranges, with the max excluded by the int Range.
    /// </summary>
    private string[] 伤害相关 = new string[5] 
    {
        "2-7","20-61","200-601","2000-6001","20000-60001"
    };
    private string[] 耐久相关 = new string[5]
    {
        "10-31","60-601","600-6001","6000-60001","60000-600001"
    };
    private string[] 韧性相关 = new string[5]
    {
        "1-5","10-41", "100-401", "1000-4001", "10000-40001"
    };
    /// <summary>
    /// Rows are damage, durability and toughness; columns are quality 0–4.
    /// </summary>
    private float[,] 属性相关倍数 = new float[3, 5]
    {
        {0.5f,1,3,10,30},
        {0.5f,1,5,20,10},
        {0.5f, 1, 2, 4, 8 }
    };
    /// <summary>
    /// Indexed [type, quality].
    /// </summary>
    private float[,] 价值倍数相关 = new float[5, 5]
    {
        { 0.3f, 1, 5, 20, 100 },
        { 3, 10, 50, 200, 1000 },
        { 30, 100, 500, 2000, 10000 },
        { 300, 1000, 5000, 20000, 100000 },
        { 3000, 10000, 50000, 200000, 1000000 }
    };

    /// <summary>
    /// p is quality 0–4 and l is type 0–4. For example, p 2 and l 1: a damage roll of 40 ×3 gives
    /// 120, durability 100 ×5 gives 500, toughness 20 ×2 gives 40, and value is (500 + 1200 + 800)
    /// × 50 = 125000.
    /// </summary>
    public 武器(int p, int l)
    {
        名称 = 品质名称[p] + 类型名称[l];
        伤害加成 = Mathf.FloorToInt(Random.Range(int.Parse(伤害相关[l].Split('-')[0]), int.Parse(伤害相关[l].Split('-')[1])) * 属性相关倍数[0, p]);
        耐久度 = Mathf.FloorToInt(Random.Range(int.Parse(耐久相关[l].Split('-')[0]), int.Parse(耐久相关[l].Split('-')[1])) * 属性相关倍数[1, p]);
        韧性 = Mathf.FloorToInt(Random.Range(int.Parse(韧性相关[l].Split('-')[0]), int.Parse(韧性相关[l].Split('-')[1])) * 属性相关倍数[2, p]);
        价值 = (long)((耐久度 + 伤害加成 * 10 + 韧性 * 20) * 价值倍数相关[l, p]);
        // The maxima start equal to the rolled values.
        耐久度上限 = 耐久度;
        韧性上限 = 韧性;
        底图 = 数据.单例.品质对应底图[p];
        // Type 0 has no glow. Types 1–4 map to 类型对应发光图 entries 0–3, and type 0 still stores entry
        // 0.
        发光 = l > 0;
        发光图 = 数据.单例.类型对应发光图[l > 0 ? l - 1 : l];
        图标 = "武器";
    }
}
/// <summary>
/// A technique with attack and cost, built the same way as 武器 from one range per type and one
/// factor per quality.
/// </summary>
[System.Serializable]
public class 功法 
{
    public string 名称;

    public int 攻击力;

    public int 消耗;

    public string 底图;

    public bool 发光;

    public string 发光图;

    public string 图标;

    private string[] 品质名称 = new string[5] { "次品", "下品", "中品", "上品", "极品" };
    private string[] 类型名称 = new string[4] { "心法", "秘术", "仙诀", "神通" };
    /// <summary>
    /// Sized to the enemies that carry each type: 0 on map 0, 1 on maps 0–3, 2 on maps 4–6, 3 on maps 7–8.
    /// </summary>
    private string[] 攻击相关 = new string[4]
    {
        "2-9","100-801","100000-800001","10000000-80000001"
    };
    private string[] 消耗相关 = new string[4]
    {
        "1-4","10-81","10000-80001","1000000-8000001"
    };
    /// <summary>
    /// Quality factors from 0.5 to 8; for example, quality 3 on "2-9" rolls 2–8 and then multiplies
    /// by 4.
    /// </summary>
    private float[] 属性相关倍数 = new float[5] { 0.5f, 1, 2, 4, 8 };

    /// <summary>
    /// p is quality 0–4, l is type 0–3. Each stat is rolled from the type's range (max exclusive),
    /// scaled by the quality factor and floored.
    /// </summary>
    public 功法(int p, int l)
    {
        名称 = 品质名称[p] + 类型名称[l];
        攻击力 = Mathf.FloorToInt(Random.Range(int.Parse(攻击相关[l].Split('-')[0]), int.Parse(攻击相关[l].Split('-')[1])) * 属性相关倍数[p]);
        消耗 = Mathf.FloorToInt(Random.Range(int.Parse(消耗相关[l].Split('-')[0]), int.Parse(消耗相关[l].Split('-')[1])) * 属性相关倍数[p]);
        底图 = 数据.单例.品质对应底图[p];
        // Glow and glow image follow the same type 0 rule as 武器.
        发光 = l > 0;
        发光图 = 数据.单例.类型对应发光图[l > 0 ? l - 1 : l];
        图标 = "功法";
    }
}
/// <summary>
/// One inventory entry of kind 种类: 0 spirit stone, 1 pill, any other value talisman. Stacking goes
/// through 数量.
/// </summary>
[System.Serializable]
public class 消耗品 
{
    public int 种类;

    public string 名称;

    public int 品质;

    public int 类型;

    /// <summary>
    /// Spirit stones only; 剩余持续时间 starts equal to 持续时间.
    /// </summary>
    public int 每月增加修为;

    public int 持续时间;

    public int 剩余持续时间;

    public int 攻击力;

    /// <summary>
    /// Pills only.
    /// </summary>
    public long 突破值;

    public long 价值;

    /// <summary>
    /// Starts at 1; 玩家.消耗品入包 overwrites it or adds to it.
    /// </summary>
    public long 数量;

    public string 底图;

    public bool 发光;

    public string 发光图;

    public string 图标;

    private string[] 丹药品质 = new string[5] { "次品", "下品", "中品", "上品", "极品" };
    private string[] 丹药类型 = new string[4] { "大补丸", "灵丹", "仙丹", "神丹" };
    /// <summary>
    /// Pill ranges indexed [type 0–3, quality 0–4].
    /// </summary>
    private string[,] 突破值范围 = new string[4, 5]
    {
        { "30-201", "300-2001", "3000-20001", "30000-200001", "300000-2000001" },
        { "3000-20001", "30000-200001", "300000-2000001", "3000000-20000001", "300000000-200000001" },
        { "300000-2000001", "3000000-20000001", "30000000-200000001", "300000000-2000000001", "3000000000-20000000001" },
        { "30000000-200000001", "300000000-2000000001", "3000000000-20000000001", "30000000000-200000000001", "300000000000-3000000000001" }
    };
    private string[] 符箓品质 = new string[4] { "下品", "中品", "上品", "极品" };
    private string[] 符箓类型 = new string[3] { "灵符", "仙符", "神符" };
    /// <summary>
    /// Talisman tables indexed [type 0–2, quality 0–3].
    /// </summary>
    private int[,] 符箓攻击力 = new int[3, 4]
    {
        { 100, 300, 1000, 3000 },
        { 2000, 6000, 20000, 60000 },
        { 30000, 100000, 300000, 1000000 }
    };
    private long[,] 符箓价值 = new long[3, 4]
    {
        { 1000, 10000, 100000, 1000000 },
        { 200000, 2000000, 20000000, 200000000 },
        { 40000000, 400000000, 4000000000, 40000000000 }
    };
    private string[] 灵石品质 = new string[4] { "下品", "中品", "上品", "极品" };
    private string[] 灵石类型 = new string[3] { "灵石", "仙石", "神石" };
    /// <summary>
    /// Spirit-stone tables indexed [type 0–2, quality 0–3].
    /// </summary>
    private long[,] 灵石价格 = new long[3, 4]
    {
        { 100, 1000, 10000, 100000 },
        { 30000, 300000, 3000000, 30000000 },
        { 10000000, 100000000, 1000000000, 10000000000 }
    };
    private int[,] 灵石每月增加修为 = new int[3, 4]
    {
        { 10, 50, 300, 1000 },
        { 500, 2000, 10000, 50000 },
        { 50000, 200000, 1000000, 5000000 }
    };
    private int[,] 灵石持续时间 = new int[3, 4]
    {
        { 12, 24, 36, 120 },
        { 72, 180, 360, 720 },
        { 240, 600, 1200, 2400 }
    };
    /// <summary>
    /// t picks the kind, p the quality and l the type. Every kind indexes its tables as [l, p], so
    /// the valid ranges of p and l depend on the kind.
    /// </summary>
    public 消耗品(int t, int p, int l)
    {
        种类 = t;
        品质 = p;
        类型 = l;
        数量 = 1;
        if (t == 0)
        {
            名称 = string.Format("{0}{1}", 灵石品质[p], 灵石类型[l]);
            每月增加修为 = 灵石每月增加修为[l, p];
            持续时间 = 灵石持续时间[l, p];
            剩余持续时间 = 持续时间;
            价值 = 灵石价格[l, p];
        }
        else if (t == 1)
        {
            名称 = string.Format("{0}{1}", 丹药品质[p], 丹药类型[l]);
            // Both long bounds convert to float, so Unity's float Random.Range performs the roll
            // and the cast truncates the result.
            突破值 = (long)Random.Range(long.Parse(突破值范围[l, p].Split('-')[0]), long.Parse(突破值范围[l, p].Split('-')[1]));
            // The top ranges pass int, so the bounds are read as long. A pill's value equals its
            // rolled 突破值.
            价值 = 突破值;
        }
        else
        {
            名称 = string.Format("{0}{1}", 符箓品质[p], 符箓类型[l]);
            攻击力 = 符箓攻击力[l, p];
            价值 = 符箓价值[l, p];
        }
        // Pills use their quality directly as the frame index. Stone and talisman quality names
        // start at 下品, so p + 1 lines them up with 品质对应底图.
        底图 = 数据.单例.品质对应底图[t == 1 ? p : p + 1];
        发光 = t == 1 ? p > 0 : true;
        // Pills glow only above quality 0 and use image l; the other kinds always glow and use
        // image l + 1.
        发光图 = 数据.单例.类型对应发光图[t == 1 ? l : l+ 1];
        图标 = t == 1 ? "丹药" : t == 0 ? "灵石仙石神石" : "符咒";
    }
    /// <summary>
    /// Casting before dividing avoids integer division; 6 months left of 12 gives 0.5.
    /// </summary>
    public float 持续时间小数
    {
        get
        {
            return (float)剩余持续时间 / 持续时间;
        }
    }
}
/// <summary>
/// A material stack built from an XML node; t is 0 for ore and 1 for herb, matching the two groups
/// 数据.Init reads.
/// </summary>
[System.Serializable]
public class 材料 
{
    public int 材料种类;

    public int 等级;

    public int 品质;

    public int 类型;

    public long 价值;

    public int 合成结果;

    public string 名称;

    public long 数量;

    public string 底图;

    public bool 发光;

    public string 发光图;

    public string 图标;

    public int[] 合成概率 = new int[5];

    /// <summary>
    /// Attributes by position: 0 quality, 1 type, 2 name, 3 value, 4 five '-'-separated synthesis
    /// chances, 5 synthesis result, 6 level.
    /// </summary>
    public 材料(XmlNode n, int t)
    {
        材料种类 = t;
        品质 = int.Parse(n.Attributes[0].Value);
        类型 = int.Parse(n.Attributes[1].Value);
        价值 = long.Parse(n.Attributes[3].Value);
        合成结果 = int.Parse(n.Attributes[5].Value);
        名称 = n.Attributes[2].Value;
        等级 = int.Parse(n.Attributes[6].Value);
        数量 = 1;
        string[] a = n.Attributes[4].Value.Split(new char[] { '-' });
        // Attribute 4 needs at least five parts; a shorter list makes the index throw.
        for(int i = 0; i < 5; i++)
        {
            合成概率[i] = int.Parse(a[i]);
        }
        底图 = 数据.单例.品质对应底图[品质];
        发光 = 类型 > 0;
        发光图 = 数据.单例.类型对应发光图[类型 > 0?类型 - 1:类型];
        图标 = t == 0? "矿石":"药草灵草仙草神草";
    }

    
        
}
/// <summary>
/// A scene singleton holding the static tables and references to other scripts; its Init runs once
/// from the first Awake.
/// </summary>
public class 数据 : 单例模式<数据>
{
    public 首页 首页脚本;
    public 存档 存档脚本;
    public 背包 背包脚本;
    public 战斗面板 战斗脚本;
    public 选择天赋 选择天赋脚本;
    public 游戏首页 游戏首页脚本;
    public 物品详情 物品详情脚本;

    public XmlNodeList 天赋列表;
    public XmlNodeList 抽卡概率列表;
    public XmlNodeList 突破相关列表;

    public List<材料> 材料列表;

    public List<材料> 矿石列表;

    public List<材料> 药草列表;

    /// <summary>
    /// Indexed by 角色.大境界.
    /// </summary>
    public string[] 大境界名称数组 = new string[18]
    {
        "筑基期","练气期","金丹期","元婴期","洞虚期","分神期","合体期","渡劫期","大乘期",
"凡仙","天仙","金仙","玄仙","半神","大神","天神","神王","天尊"
    };
    /// <summary>
    /// The stage-name lists that 角色.小境界名称 chooses from according to the major realm.
    /// </summary>
    public string[] 小境界名称数组1 = new string[10] { "一阶", "二阶", "三阶", "四阶", "五阶", "六阶", "七阶", "八阶", "九阶", "十阶" };
    public string[] 小境界名称数组2 = new string[4] { "初期", "中期", "后期", "大圆满" };
    public string[] 小境界名称数组3 = new string[10] { "一品", "二品", "三品", "四品", "五品", "六品", "七品", "八品", "九品", "大圆满" };

    public Dictionary<int, 天赋> 天赋词典;

    public List<已故角色> 已故角色列表;


    /// <summary>
    /// Indexed by 玩家.所在地图; the nine maps match the first dimension of 角色's enemy table.
    /// </summary>
    public string[] 地图名称 = new string[9]
    {
        "凡间六州","极西修真界","无边海域","苍流域", "幻仙境","仙界九塔","玄天秘境","下级神界","神界"
    };

    public int[] 前往地图消耗时间 = new int[9]
    {
        6, 36, 180, 1200, 62500, 30000, 120000, 600000, 3600000
    };

    /// <summary>
    /// Indexed by quality 0–4.
    /// </summary>
    public string[] 品质对应底图 = new string[5] 
    { 
        "次品框", "下品框", "中品框", "上品框", "极品框" 
    };

    /// <summary>
    /// Four glow images. Weapons, 功法 and materials use type − 1, and consumables use their own
    /// offset.
    /// </summary>
    public string[] 类型对应发光图 = new string[4]
    {
        "名器", "灵器", "仙器", "神器"
    };



    public float[,] 市场武器生成规则;

    public int[,] 市场武器品质;

    public int[,] 市场武器类型;

    public float[,] 市场灵石生成规则;

    public int[,] 市场灵石品质;

    public int[,] 市场灵石类型;

    public float[,] 市场丹药生成规则;

    public int[,] 市场丹药品质;

    public int[,] 市场丹药类型;

    public float[,] 市场符箓生成规则;

    public int[,] 市场符箓品质;

    public int[,] 市场符箓类型;

    public float[,] 市场矿石生成规则;

    public int[,] 市场矿石品质;

    public int[,] 市场矿石类型;

    public float[,] 市场药草生成规则;

    public int[,] 市场药草品质;

    public int[,] 市场药草类型;

    public float[,] 市场功法生成规则;

    public int[,] 市场功法品质;

    public int[,] 市场功法类型;

    /// <summary>
    /// Loads the game data from Resources/数据 and reads back the deceased list that 存档类 stores.
    /// </summary>
    public override void Init()
    {
        // 抽卡.初始化抽卡概率 indexes 抽卡概率列表 by map, so these lists must be loaded before it runs.
        天赋列表 = 读取("天赋");
        抽卡概率列表 = 读取("抽卡概率");
        突破相关列表 = 读取("突破相关");
        // Two groups in 材料种类 order: ores, then herbs.
        XmlNodeList 材料分组 = 读取("材料");
        材料列表 = new List<材料>();
        矿石列表 = new List<材料>();
        药草列表 = new List<材料>();
        for (int t = 0; t < 2; t++)
        {
            foreach (XmlNode n in 材料分组[t].ChildNodes)
            {
                // Each material goes into both its group list and the combined 材料列表 as the same
                // object.
                材料 c = new 材料(n, t);
                (t == 0 ? 矿石列表 : 药草列表).Add(c);
                材料列表.Add(c);
            }
        }
        // Without the key the list starts empty. With the key, the JSON is parsed into 已故角色记录 and
        // its 列表 is kept.
        已故角色列表 = PlayerPrefs.HasKey("已故角色") ? JsonUtility.FromJson<已故角色记录>(PlayerPrefs.GetString("已故角色")).列表 : new List<已故角色>();
    }

    /// <summary>
    /// Loads Resources/数据/&lt;名称&gt; as a TextAsset, parses it, and returns the root element's
    /// children.
    /// </summary>
    private XmlNodeList 读取(string 名称)
    {
        XmlDocument x = new XmlDocument();
        x.LoadXml((Resources.Load("数据/" + 名称, typeof(TextAsset)) as TextAsset).text);
        return x.DocumentElement.ChildNodes;
    }
}

/// <summary>
/// Gacha state for seven card colours: counters are set in the constructor, and chances and reward
/// bounds are filled by 初始化抽卡概率.
/// </summary>
[System.Serializable]
public class 抽卡
{
    public bool 可抽卡;

    public int 抽卡次数;

    public int 没出紫色以上次数;

    public bool 必出紫色;

    public int[] 各色卡出现次数;

    public float[] 抽卡概率;

    /// <summary>
    /// Per-colour reward bounds parsed from attribute 0.
    /// </summary>
    public int[] 奖励最小值;

    public int[] 奖励最大值;
    public 抽卡()
    {
        可抽卡 = true;
        抽卡次数 = 0;
        没出紫色以上次数 = 0;
        必出紫色 = false;
        各色卡出现次数 = new int[7];
    }
    /// <summary>
    /// Reads the current map's node from 抽卡概率列表: seven children, one per colour, each with a
    /// "min-max" reward in attribute 0 and a chance as inner text. Colour 6 takes whatever remains
    /// of 1 after the other six. For example, outside adventure mode, if the first six sum to 0.9,
    /// colour 6 gets 0.1; in adventure mode colours 0, 1, 4 and 5 count double, which shrinks
    /// colour 6's share.
    /// </summary>
    public void 初始化抽卡概率()
    {
        抽卡概率 = new float[7];
        奖励最小值 = new int[7];
        奖励最大值 = new int[7];
        float a = 1;
        for (int i = 0; i < 7; i++)
        {
            奖励最小值[i] = int.Parse(数据.单例.抽卡概率列表[玩家.单例.所在地图].ChildNodes[i].Attributes[0].Value.Split('-')[0]);
            奖励最大值[i] = int.Parse(数据.单例.抽卡概率列表[玩家.单例.所在地图].ChildNodes[i].Attributes[0].Value.Split('-')[1]);
            if (i == 6)
            {
                抽卡概率[i] = a;
            }
            else
            {
                if (玩家.单例.冒险模式)
                {
                    if (i == 0 || i == 1 || i == 4 || i == 5)
                    {
                        抽卡概率[i] = float.Parse(数据.单例.抽卡概率列表[玩家.单例.所在地图].ChildNodes[i].InnerText)*2;
                        
                        
                        a -= 抽卡概率[i];
                    }
                    else
                    {
                        抽卡概率[i] = float.Parse(数据.单例.抽卡概率列表[玩家.单例.所在地图].ChildNodes[i].InnerText);
                        
                        a -= 抽卡概率[i];
                    }  
                }
                else
                {
                    抽卡概率[i] = float.Parse(数据.单例.抽卡概率列表[玩家.单例.所在地图].ChildNodes[i].InnerText);
                    
                    a -= 抽卡概率[i];
                }    
            }
        }
    }
}
