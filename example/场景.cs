// The engine's part: builds the scene that the engine would load (the objects, the panels with their
// [SerializeField] fields filled, the prefabs under Resources), wakes it, and plays as a user clicks.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Text that also prints what it is given: the battle's floating hint texts and 首页's prompts, which
/// leave the screen again at once.
/// </summary>
public class 提示字 : Text
{
    public static System.Collections.Generic.List<string> 记录 = new System.Collections.Generic.List<string>();

    public override string text
    {
        set
        {
            base.text = value;
            记录.Add(value);
            Console.WriteLine("  " + value);
        }
    }
}

public static class 场景
{
    public static GameObject 数据物体;
    public static Toggle[] 操作按钮;
    public static Text 回合文本;
    public static Text[] 敌人文本;
    public static Text[] 玩家文本;
    public static Transform[] 玩家装备;
    public static GameObject 战斗结果面板;
    public static Text[] 战斗结果;
    public static Transform 战斗结果按钮;
    public static Text[] 玩家面板文本;
    public static Text[] 存档文本;
    public static Text[] 物品详情文本;

    /// <summary>
    /// Builds the scene once and wakes 数据 and 玩家; the singletons are static, so a process has one scene.
    /// </summary>
    public static void 搭建()
    {
        if (数据物体 != null) return;
        数据物体 = new GameObject("数据");
        数据物体.SetActive(false);
        数据 数据 = 数据物体.AddComponent<数据>();
        GameObject 玩家物体 = new GameObject("玩家");
        玩家物体.SetActive(false);
        玩家物体.AddComponent<玩家>();
        Transform 画布 = 物体("Canvas", null).transform;

        数据.战斗脚本 = 组件<战斗面板>("战斗面板", 画布);
        Transform 战斗 = 数据.战斗脚本.transform;
        操作按钮 = Enumerable.Range(0, 6).Select(i => 组件<Toggle>("操作" + i, 战斗)).ToArray();
        ToggleGroup 操作组 = 数据.战斗脚本.gameObject.AddComponent<ToggleGroup>();
        foreach (Toggle t in 操作按钮) t.group = 操作组;
        回合文本 = 组件<Text>("回合", 战斗);
        Slider[] 敌人红蓝 = { 血蓝条(战斗), 血蓝条(战斗) };
        Slider[] 玩家红蓝 = { 血蓝条(战斗), 血蓝条(战斗) };
        敌人文本 = 一方文本(战斗, 敌人红蓝);
        玩家文本 = 一方文本(战斗, 玩家红蓝);
        Transform[] 敌人装备 = Enumerable.Range(0, 3).Select(i => 装备栏(战斗)).ToArray();
        玩家装备 = Enumerable.Range(0, 3).Select(i => 装备栏(战斗)).ToArray();
        GameObject 提示文本 = 物体("战斗提示文本", null);
        提示文本.AddComponent<提示字>();
        战斗结果面板 = 物体("战斗结果面板", 战斗);
        战斗结果 = 文本组(2, 战斗结果面板.transform);
        战斗结果按钮 = 物体("按钮栏", 战斗结果面板.transform).transform;
        填(数据.战斗脚本, "玩家可选操作按钮数组", 操作按钮);
        填(数据.战斗脚本, "回合文本", 回合文本);
        填(数据.战斗脚本, "敌人文本", 敌人文本);
        填(数据.战斗脚本, "敌人红蓝", 敌人红蓝);
        填(数据.战斗脚本, "敌人装备", 敌人装备);
        填(数据.战斗脚本, "玩家文本", 玩家文本);
        填(数据.战斗脚本, "玩家红蓝", 玩家红蓝);
        填(数据.战斗脚本, "玩家装备", 玩家装备);
        填(数据.战斗脚本, "战斗提示文本", 提示文本);
        foreach (string 血条 in new[] { "玩家红色血条", "玩家绿色血条", "敌人红色血条", "敌人绿色血条" })
        {
            RectTransform r = (RectTransform)物体(血条, 战斗).transform;
            r.sizeDelta = new Vector2(200, 20);
            填(数据.战斗脚本, 血条, r);
        }
        填(数据.战斗脚本, "战斗结果面板", 战斗结果面板);
        填(数据.战斗脚本, "战斗结果", 战斗结果);
        填(数据.战斗脚本, "战斗结果按钮", 战斗结果按钮);
        数据.战斗脚本.gameObject.SetActive(false);
        foreach (string 按钮 in new[] { "蓝色按钮", "黄色按钮" })
        {
            GameObject b = 物体(按钮, null);
            b.AddComponent<Button>();
            组件<Text>("Text", b.transform);
            Resources.Register("预制体/" + 按钮, b);
        }

        数据.首页脚本 = 组件<首页>("首页", 画布);
        填(数据.首页脚本, "提示文本", 组件<提示字>("提示", 数据.首页脚本.transform));
        数据.游戏首页脚本 = 组件<游戏首页>("游戏首页", 画布);
        玩家面板文本 = 文本组(9, 数据.游戏首页脚本.transform);
        填(数据.游戏首页脚本, "玩家文本", 玩家面板文本);
        数据.存档脚本 = 组件<存档>("存档", 画布);
        数据.存档脚本.存档名称 = new[] { "存档1", "存档2", "存档3" };
        存档文本 = 文本组(3, 数据.存档脚本.transform);
        填(数据.存档脚本, "存档文本", 存档文本);
        数据.物品详情脚本 = 组件<物品详情>("物品详情", 画布);
        物品详情文本 = 文本组(2, 数据.物品详情脚本.transform);
        填(数据.物品详情脚本, "名称文本", 物品详情文本[0]);
        填(数据.物品详情脚本, "详情文本", 物品详情文本[1]);
        数据.背包脚本 = 组件<背包>("背包", 画布);
        数据.选择天赋脚本 = 组件<选择天赋>("选择天赋", 画布);
        foreach (MonoBehaviour 面板 in new MonoBehaviour[] { 数据.存档脚本, 数据.物品详情脚本, 数据.背包脚本, 数据.选择天赋脚本 }) 面板.gameObject.SetActive(false);

        数据物体.SetActive(true);
        玩家物体.SetActive(true);
    }

    /// <summary>
    /// What the player does on a new life; 初始化玩家属性 puts the player on map 0, then the map is chosen.
    /// </summary>
    public static void 新的一世(int 难度, int 地图)
    {
        玩家 p = 玩家.单例;
        p.难度 = 难度;
        p.初始化玩家属性();
        p.玩家角色 = new 角色(100);
        p.所在地图 = 地图;
        p.玩家抽卡 = new 抽卡();
        p.玩家抽卡.初始化抽卡概率();
        数据.单例.游戏首页脚本.更新玩家面板();
    }

    /// <summary>
    /// Opens the battle and turns on the toggle of the action, if it is shown: a hidden one cannot be clicked.
    /// </summary>
    public static void 开战(角色 敌人, int 操作)
    {
        数据.单例.战斗脚本.打开战斗场景(玩家.单例.玩家角色, 敌人);
        if (操作按钮[操作].gameObject.activeSelf) 操作按钮[操作].isOn = true;
    }

    public static bool 战斗中 => 数据.单例.战斗脚本.gameObject.activeSelf && !战斗结果面板.activeSelf;

    private static GameObject 物体(string 名称, Transform 父)
    {
        GameObject g = new GameObject(名称, typeof(RectTransform));
        g.transform.SetParent(父);
        return g;
    }

    private static T 组件<T>(string 名称, Transform 父) where T : Component => 物体(名称, 父).AddComponent<T>();

    private static Text[] 文本组(int n, Transform 父) => Enumerable.Range(0, n).Select(i => 组件<Text>("Text", 父)).ToArray();

    /// <summary>
    /// What the engine's scene loading does for a [SerializeField] field.
    /// </summary>
    private static void 填(object 脚本, string 字段, object 值)
    {
        脚本.GetType().GetField(字段, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(脚本, 值);
    }

    /// <summary>
    /// Children 0–2 are the slider's own parts; child 3 holds the Text with its figures.
    /// </summary>
    private static Slider 血蓝条(Transform 父)
    {
        Slider s = 组件<Slider>("Slider", 父);
        foreach (string 部分 in new[] { "Background", "Fill Area", "Handle Slide Area" }) 物体(部分, s.transform);
        组件<Text>("Text", s.transform);
        return s;
    }

    /// <summary>
    /// Name, 战斗力 and 速度, then the Texts inside the HP and mana sliders.
    /// </summary>
    private static Text[] 一方文本(Transform 父, Slider[] 红蓝)
    {
        return 文本组(3, 父).Concat(红蓝.Select(s => s.transform.GetChild(3).GetComponent<Text>())).ToArray();
    }

    /// <summary>
    /// Child 0 holds the Button and the frame Image, with the glow and icon Images as its children.
    /// </summary>
    private static Transform 装备栏(Transform 父)
    {
        Transform 栏 = 物体("装备栏", 父).transform;
        GameObject 按钮 = 物体("按钮", 栏);
        按钮.AddComponent<Button>();
        按钮.AddComponent<Image>();
        组件<Image>("发光", 按钮.transform);
        组件<Image>("图标", 按钮.transform);
        return 栏;
    }
}
