/*
 * Fills the game's panels from the player's state and the saves. 游戏首页 writes nine lines about
 * 玩家.单例 and its 角色. 物品详情 formats a weapon, technique or consumable and passes the result to 显示,
 * which opens the panel. 存档 lists each save slot from PlayerPrefs, parsing only the slots that
 * hold a save. The [SerializeField] Text fields must be filled by the scene before any of these
 * methods runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class 首页 : MonoBehaviour
{
    [SerializeField] Text 提示文本;

    public void 提示(string 内容)
    {
        提示文本.text = 内容;
    }
}

public class 游戏首页 : MonoBehaviour
{
    /// <summary>
    /// 0 name and realm, 1 age and lifespan, 2 HP, 3 灵力, 4 战力, 5 速度, 6 修为, 7 黄金, 8 map.
    /// </summary>
    [SerializeField] Text[] 玩家文本;

    public void 更新玩家面板()
    {
        玩家 p = 玩家.单例;
        角色 r = p.玩家角色;
        // The realm is 大境界名称 followed by 小境界名称; a new character shows as its name followed by
        // (筑基期一阶).
        玩家文本[0].text = string.Format("{0}({1}{2})", r.名称, r.大境界名称, r.小境界名称);
        玩家文本[1].text = string.Format("年龄：{0}/{1}", r.年龄, r.寿命);
        玩家文本[2].text = string.Format("血量：{0}/{1}", r.血量, r.血量上限);
        玩家文本[3].text = string.Format("灵力：{0}", r.灵力);
        玩家文本[4].text = string.Format("战斗力：{0}", r.战力);
        玩家文本[5].text = string.Format("速度：{0}", r.速度);
        玩家文本[6].text = string.Format("修为：{0}", p.当前修为);
        玩家文本[7].text = string.Format("黄金：{0}", p.黄金);
        玩家文本[8].text = string.Format("所在地图：{0}", p.所在地图名称);
    }
}

/// <summary>
/// The int that some callers pass is taken and not used here.
/// </summary>
public class 物品详情 : MonoBehaviour
{
    [SerializeField] Text 名称文本;
    [SerializeField] Text 详情文本;

    public void 显示物品详情(武器 w, int v = 0)
    {
        显示(w.名称, string.Format("伤害加成：{0}\n耐久度：{1}/{2}\n韧性：{3}/{4}\n价值：{5}", w.伤害加成, w.耐久度, w.耐久度上限, w.韧性, w.韧性上限, w.价值));
    }

    public void 显示物品详情(功法 g, int v = 0)
    {
        显示(g.名称, string.Format("攻击力：{0}\n消耗：{1}", g.攻击力, g.消耗));
    }

    public void 显示物品详情(消耗品 x, int v = 0)
    {
        // 种类 0 shows the monthly 修为 and the remaining duration, 1 shows 突破值, and any other value
        // shows 攻击力.
        string 效果 = x.种类 == 0 ? string.Format("每月增加修为：{0}\n剩余持续时间：{1}/{2}", x.每月增加修为, x.剩余持续时间, x.持续时间)
            : x.种类 == 1 ? string.Format("突破值：{0}", x.突破值) : string.Format("攻击力：{0}", x.攻击力);
        显示(x.名称, string.Format("{0}\n价值：{1}\n数量：{2}", 效果, x.价值, x.数量));
    }

    private void 显示(string 名称, string 详情)
    {
        // The panel is activated first, so a hidden panel opens when any of the overloads is
        // called.
        gameObject.SetActive(true);
        名称文本.text = 名称;
        详情文本.text = 详情;
    }
}

public class 背包 : MonoBehaviour
{
}

public class 选择天赋 : MonoBehaviour
{
}

public class 存档 : MonoBehaviour
{
    /// <summary>
    /// The save slots that the panel offers, set by the scene; PlayerPrefs "存档" names the current one.
    /// </summary>
    public string[] 存档名称;
    [SerializeField] Text[] 存档文本;

    public void 初始化选择存档面板()
    {
        gameObject.SetActive(true);
        // 存档文本 needs at least as many entries as 存档名称; the scene gives three of each.
        for (int i = 0; i < 存档名称.Length; i++)
        {
            // An empty slot is labelled 空存档 and is not parsed.
            if (!PlayerPrefs.HasKey(存档名称[i]))
            {
                存档文本[i].text = string.Format("{0}：空存档", 存档名称[i]);
                continue;
            }
            临时存档 w = JsonUtility.FromJson<临时存档>(PlayerPrefs.GetString(存档名称[i]));
            // The saved 所在地图 indexes 数据.单例.地图名称, so it must lie within that table.
            存档文本[i].text = string.Format("{0}：{1}，{2}", 存档名称[i], w.玩家角色.名称, 数据.单例.地图名称[w.所在地图]);
        }
    }
}
