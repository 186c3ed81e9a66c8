/*
 * Runs a turn-based duel between two 角色 on a Unity UI panel. 打开战斗场景 must be called first: it
 * stores both fighters, fills the stat texts, bars and equipment slots, and wires the action
 * toggles. Each call to 回合开始 checks for a death, picks the enemy's action, and starts a coroutine
 * that plays both chosen extra actions in speed order and then both normal attacks, one step per
 * frame. Every hit goes through 扣血, which updates the bar, animates the lagging red bar, wears the
 * weapon and re-checks deaths. A death or escape clears 战斗中 and opens the result panel, which
 * rewards, saves or deletes the save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 战斗面板 : MonoBehaviour
{
    [SerializeField] Toggle[] 玩家可选操作按钮数组;
    /// <summary>
    /// Index of the checked toggle in 玩家可选操作按钮数组; the same number is the action code read by 额外行动
    /// (0 none, 1 功法, 2 符咒, 3 武器, 4 逃跑, 5 换装).
    /// </summary>
    int 玩家本回合要进行的操作;
    /// <summary>
    /// Chosen once per round by 选择敌人额外行动, so it is only ever 0, 1 or 3.
    /// </summary>
    int 敌人本回合要进行的操作;

    [SerializeField] Text 回合文本;
    [SerializeField] Text[] 敌人文本;
    /// <summary>
    /// [0] is the 血量 bar and [1] the 灵力 bar; each slider's child at index 3 is the Text that 扣血 and
    /// 扣蓝 rewrite.
    /// </summary>
    [SerializeField] Slider[] 敌人红蓝;
    /// <summary>
    /// Slots in order 武器, 功法, 灵石; each slot's first child holds the Button and frame Image, with a
    /// glow Image and an icon Image as its two children.
    /// </summary>
    [SerializeField] Transform[] 敌人装备;
    [SerializeField] Text[] 玩家文本;
    [SerializeField] Slider[] 玩家红蓝;
    [SerializeField] Transform[] 玩家装备;

    //战斗过程中的变量
    角色 玩家角色;
    角色 敌人角色;
    int 回合;
    [SerializeField] GameObject 战斗提示文本;
    [SerializeField] RectTransform 玩家红色血条;
    [SerializeField] RectTransform 玩家绿色血条;
    [SerializeField] RectTransform 敌人红色血条;
    [SerializeField] RectTransform 敌人绿色血条;
    /// <summary>
    /// Popups still rising when the battle ends; 关闭战斗场景 destroys them because hiding the panel
    /// stops the coroutines that would otherwise remove them.
    /// </summary>
    List<GameObject> 战斗结束后还在的提示文本;
    //战斗结果界面和操作
    [SerializeField] GameObject 战斗结果面板;
    [SerializeField] Text[] 战斗结果;
    [SerializeField] Transform 战斗结果按钮;


    /// <summary>
    /// Cleared on death or a successful escape; later steps of 战斗过程, popups and the end-of-round
    /// update all check it.
    /// </summary>
    bool 战斗中;
    public void 打开战斗场景(角色 玩家角色, 角色 敌人角色)
    {
        战斗中 = true;
        this.玩家角色 = 玩家角色;
        this.敌人角色 = 敌人角色;
        回合 = 1;
        // Resetting to 0 before 更新玩家可选操作按钮 makes the first toggle the checked one at the start of
        // every battle.
        玩家本回合要进行的操作 = 0;
        敌人本回合要进行的操作 = 0;
        更新玩家可选操作按钮();
        初始化敌人(敌人角色);
        初始化玩家(玩家角色);
        更新回合();
        gameObject.SetActive(true);
        战斗结果面板.SetActive(false);
        // Replaces the list whose entries 关闭战斗场景 destroyed but did not remove.
        战斗结束后还在的提示文本 = new List<GameObject>();
    }

    private void 更新回合()
    {
        回合文本.text = string.Format("第{0}回合", 回合);
    }

    private void 更新玩家可选操作按钮()
    {
        // Checking the toggle here runs any listeners from the previous call, which write the same
        // index back.
        玩家可选操作按钮数组[玩家本回合要进行的操作].isOn = true;
        //以下为设功法是否可用
        玩家可选操作按钮数组[1].gameObject.SetActive(玩家.单例.玩家角色.功法 != null);
        if (玩家.单例.玩家角色.功法 == null && 玩家本回合要进行的操作 == 1) { 玩家本回合要进行的操作 = 0; }
        //以下为设武器是否可用
        玩家可选操作按钮数组[3].gameObject.SetActive(玩家.单例.玩家角色.武器 != null);
        if (玩家.单例.玩家角色.武器 == null && 玩家本回合要进行的操作 == 3) { 玩家本回合要进行的操作 = 0; }
        for (int i = 0, n = 玩家可选操作按钮数组.Length; i < n; i++)
        {
            // Copying i gives each lambda its own index; a for loop's variable is shared by all
            // closures made in it.
            int 下标 = i;
            // Clearing first keeps repeated calls from stacking listeners.
            玩家可选操作按钮数组[下标].onValueChanged.RemoveAllListeners();
            玩家可选操作按钮数组[下标].onValueChanged.AddListener((bool b) => { if (b) { 玩家本回合要进行的操作 = 下标; } });
        }
    }

    private void 初始化敌人(角色 敌人角色)
    {
        //文本赋值
        敌人文本[0].text = string.Format("{0}({1})", 敌人角色.名称, 敌人角色.大境界名称);
        敌人文本[1].text = string.Format("战斗力：{0}", 敌人角色.战力);
        敌人文本[2].text = string.Format("速度：{0}", 敌人角色.速度);
        敌人文本[3].text = string.Format("{0}/{1}", 敌人角色.血量, 敌人角色.血量上限);
        敌人文本[4].text = string.Format("{0}/{1}", 敌人角色.灵力, 敌人角色.灵力上限);
        //红蓝条赋值
        敌人红蓝[0].minValue = 0;
        敌人红蓝[1].minValue = 0;
        敌人红蓝[0].maxValue = 敌人角色.血量上限;
        敌人红蓝[1].maxValue = 敌人角色.灵力上限;
        敌人红蓝[0].value = 敌人角色.血量;
        敌人红蓝[1].value = 敌人角色.灵力;
        // Snaps the lagging red bar to the green bar's current size, so no drain animation carries
        // over.
        敌人红色血条.sizeDelta = new Vector2(敌人绿色血条.rect.width, 敌人绿色血条.rect.height);
        //装备栏图片赋值
        if (敌人角色.武器 != null)
        {
            武器 武器 = 敌人角色.武器;
            更新装备栏(敌人装备[0], 武器.底图, 武器.发光图, 武器.图标, 武器.发光);
            // 更新装备栏 has just cleared this button's listeners, so this is the only click action.
            敌人装备[0].GetChild(0).GetComponent<Button>().onClick.AddListener(() => { 数据.单例.物品详情脚本.显示物品详情(武器); });
        }
        else 更新装备栏(敌人装备[0]);
        if (敌人角色.功法 != null)
        {
            功法 功法 = 敌人角色.功法;
            更新装备栏(敌人装备[1], 功法.底图, 功法.发光图, 功法.图标, 功法.发光);
            敌人装备[1].GetChild(0).GetComponent<Button>().onClick.AddListener(() => { 数据.单例.物品详情脚本.显示物品详情(功法); });
        }
        else 更新装备栏(敌人装备[1]);
        if (敌人角色.灵石 != null)
        {
            消耗品 消耗品 = 敌人角色.灵石;
            更新装备栏(敌人装备[2], 消耗品.底图, 消耗品.发光图, 消耗品.图标, 消耗品.发光);
            敌人装备[2].GetChild(0).GetComponent<Button>().onClick.AddListener(() => { 数据.单例.物品详情脚本.显示物品详情(消耗品, 1); });
        }
        else 更新装备栏(敌人装备[2]);
    }

    private void 初始化玩家(角色 玩家角色)
    {
        //文本赋值
        玩家文本[0].text = string.Format("{0}({1})", 玩家角色.名称, 玩家角色.大境界名称);
        玩家文本[1].text = string.Format("战斗力：{0}", 玩家角色.战力);
        玩家文本[2].text = string.Format("速度：{0}", 玩家角色.速度);
        玩家文本[3].text = string.Format("{0}/{1}", 玩家角色.血量, 玩家角色.血量上限);
        玩家文本[4].text = string.Format("{0}/{1}", 玩家角色.灵力, 玩家角色.灵力上限);
        //红蓝条赋值
        玩家红蓝[0].minValue = 0;
        玩家红蓝[1].minValue = 0;
        玩家红蓝[0].maxValue = 玩家角色.血量上限;
        玩家红蓝[1].maxValue = 玩家角色.灵力上限;
        玩家红蓝[0].value = 玩家角色.血量;
        玩家红蓝[1].value = 玩家角色.灵力;
        玩家红色血条.sizeDelta = new Vector2(玩家绿色血条.rect.width, 玩家绿色血条.rect.height);
        //装备栏图片赋值
        if (玩家角色.武器 != null)
        {
            武器 武器 = 玩家角色.武器;
            更新装备栏(玩家装备[0], 武器.底图, 武器.发光图, 武器.图标, 武器.发光);
            玩家装备[0].GetChild(0).GetComponent<Button>().onClick.AddListener(() => { 数据.单例.物品详情脚本.显示物品详情(武器, 1); });
        }
        else 更新装备栏(玩家装备[0]);
        if (玩家角色.功法 != null)
        {
            功法 功法 = 玩家角色.功法;
            更新装备栏(玩家装备[1], 功法.底图, 功法.发光图, 功法.图标, 功法.发光);
            玩家装备[1].GetChild(0).GetComponent<Button>().onClick.AddListener(() => { 数据.单例.物品详情脚本.显示物品详情(功法); });
        }
        else 更新装备栏(玩家装备[1]);
        if (玩家角色.灵石 != null)
        {
            消耗品 消耗品 = 玩家角色.灵石;
            更新装备栏(玩家装备[2], 消耗品.底图, 消耗品.发光图, 消耗品.图标, 消耗品.发光);
            玩家装备[2].GetChild(0).GetComponent<Button>().onClick.AddListener(() => { 数据.单例.物品详情脚本.显示物品详情(消耗品); });
        }
        else 更新装备栏(玩家装备[2]);
    }

    /// <summary>
    /// Sprites load from Resources under 素材/物品/ by the given names; the glow child shows only when
    /// 发光 is true, the icon child always.
    /// </summary>
    private void 更新装备栏(Transform t, string 底图, string 发光图, string 图标, bool 发光)
    {
        t.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        t.GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + 底图, typeof(Sprite)) as Sprite;
        t.GetChild(0).GetChild(0).gameObject.SetActive(发光);
        t.GetChild(0).GetChild(1).gameObject.SetActive(true);
        t.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + 发光图, typeof(Sprite)) as Sprite;
        t.GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + 图标, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Empty slot: gray frame, glow and icon hidden, no click action.
    /// </summary>
    private void 更新装备栏(Transform t)
    {
        t.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        t.GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/道具框灰色", typeof(Sprite)) as Sprite;
        t.GetChild(0).GetChild(0).gameObject.SetActive(false);
        t.GetChild(0).GetChild(1).gameObject.SetActive(false);
    }

    public void 回合开始()////开始本回合的战斗
    {
        // A fighter already at 0 血量 ends the battle here, before any action runs.
        计算双方血量();
        敌人本回合要进行的操作 = 选择敌人额外行动();
        // Ties in 速度 go to the player. The order only swaps the two extra actions; normal attacks
        // always come player first.
        if (玩家角色.速度 >= 敌人角色.速度) StartCoroutine(战斗过程(0));///详细数值计算在额外行动
        else StartCoroutine(战斗过程(1));
    }

    IEnumerator 战斗过程(int v)
    {
        // Four steps, one per frame; once 战斗中 turns false the remaining steps do nothing but still
        // yield.
        for (int i = 0; i < 4; i++)
        {
            if (战斗中)
                switch (v)
                {
                    case 0:
                        switch (i)
                        {
                            case 0:///玩家额外行动
                                额外行动(玩家本回合要进行的操作, 玩家角色, 敌人角色, 玩家红蓝[0], 敌人红蓝[0], 玩家红蓝[1], 敌人红蓝[1]);
                                break;
                            case 1:///敌人额外行动
                                额外行动(敌人本回合要进行的操作, 敌人角色, 玩家角色, 敌人红蓝[0], 玩家红蓝[0], 敌人红蓝[1], 玩家红蓝[1]);
                                break;
                            case 2:///玩家普通攻击
                                普攻(玩家角色, 敌人角色, 玩家红蓝[0], 敌人红蓝[0]);
                                break;
                            case 3:///敌人普通攻击
                                普攻(敌人角色, 玩家角色, 敌人红蓝[0], 玩家红蓝[0]);
                                break;
                            default:
                                break;
                        }
                        break;
                    case 1:
                        switch (i)
                        {
                            case 0:///敌人额外行动
                                额外行动(敌人本回合要进行的操作, 敌人角色, 玩家角色, 敌人红蓝[0], 玩家红蓝[0], 敌人红蓝[1], 玩家红蓝[1]);
                                break;
                            case 1:///玩家额外行动
                                额外行动(玩家本回合要进行的操作, 玩家角色, 敌人角色, 玩家红蓝[0], 敌人红蓝[0], 玩家红蓝[1], 敌人红蓝[1]);
                                break;
                            case 2:///玩家普通攻击
                                普攻(玩家角色, 敌人角色, 玩家红蓝[0], 敌人红蓝[0]);
                                break;
                            case 3:///敌人普通攻击
                                普攻(敌人角色, 玩家角色, 敌人红蓝[0], 玩家红蓝[0]);
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            yield return null;
        }
        // The round only advances if nobody died or fled; refreshing the toggles hides 功法 or 武器 if
        // the player lost them this round.
        if (战斗中)
        {
            回合++;
            更新回合();
            更新玩家可选操作按钮();///设定玩家下回合可进行的操作
        }
    }

    private void 普攻(角色 攻击, 角色 被攻击, Slider 攻击血条, Slider 被攻击血条)
    {
        if (攻击.血量 <= 0 || 被攻击.血量 <= 0) return;
        int 扣血值 = 0;
        // 战力 converts implicitly to int (it is stored into 扣血值), so this is whole-number division:
        // defender 250 against attacker 100 gives 2, not 2.5.
        float 攻击比 = 被攻击.战力 / 攻击.战力;
        // With 攻击比 2, 破招率 is 0.48 and 挡反率 below is 0.12; a defender 50 times stronger gives 破招 0
        // and 挡反 0.6.
        float 破招率 = Mathf.Clamp(0.5f - 攻击比 / 100, 0, 1);
        float RandomValue = Random.Range(0.0f, 1.0f);
        if (RandomValue <= 破招率)
        {
            // 破招: the defender loses the attacker's full 战力.
            扣血值 = 攻击.战力;
            if (战斗中) StartCoroutine(提示字显示(string.Format("破招-{0}", 扣血值), 被攻击血条));
            扣血(被攻击, 扣血值, 被攻击血条);
            return;
        }
        // Rolled only after 破招 fails, so with 攻击比 2 its real chance is 0.52 × 0.12 ≈ 0.06; 挡反 hits
        // the attacker for the defender's full 战力.
        float 挡反率 = 0.1f + 攻击比 / 100;
        RandomValue = Random.Range(0.0f, 1.0f);
        if (RandomValue <= 挡反率)
        {
            扣血值 = 被攻击.战力;
            if (战斗中) StartCoroutine(提示字显示(string.Format("挡反-{0}", 扣血值), 攻击血条));
            扣血(攻击, 扣血值, 攻击血条);
            return;
        }
        // 招架: each side loses a fifth of the other's 战力, truncated; 战力 25 gives 5, 战力 4 gives 0.
        扣血值 = (int)(攻击.战力 * 0.2f);
        if (战斗中) StartCoroutine(提示字显示(string.Format("招架-{0}", 扣血值), 被攻击血条));
        扣血(被攻击, Mathf.Clamp(扣血值, 0, 被攻击.血量), 被攻击血条);
        扣血值 = (int)(被攻击.战力 * 0.2f);
        if (战斗中) StartCoroutine(提示字显示(string.Format("招架-{0}", 扣血值), 攻击血条));
        扣血(攻击, 扣血值, 攻击血条);
        return;
    }

    private void 扣血(角色 被攻击, int v, Slider 血条)
    {
        // Clamping keeps 血量 at 0 or above and turns negative amounts into 0; the popup still shows
        // the requested amount.
        被攻击.血量 -= Mathf.Clamp(v, 0, 被攻击.血量);
        血条.transform.GetChild(3).GetComponent<Text>().text = string.Format("{0}/{1}", 被攻击.血量, 被攻击.血量上限);
        血条.value = 被攻击.血量;
        // The red bar is picked by 角色类型, not by which slider was passed.
        if (被攻击.角色类型 == "玩家") StartCoroutine(缓慢扣血(玩家红色血条, 玩家绿色血条));
        else StartCoroutine(缓慢扣血(敌人红色血条, 敌人绿色血条));
        // The target's 武器 loses the requested amount above its 韧性, capped at its 耐久度: a hit of 30
        // against 韧性 10 costs 20, even if less 血量 was left.
        if (被攻击.武器 != null) 被攻击.武器.耐久度 -= Mathf.Clamp(v - 被攻击.武器.韧性, 0, 被攻击.武器.耐久度);
        // Every hit re-checks deaths, so a killing hit ends the battle before the next step of
        // 战斗过程.
        计算双方血量();
    }
    IEnumerator 缓慢扣血(RectTransform 红色血条, RectTransform 绿色血条)
    {
        // The red bar closes the gap to the green bar in 10 steps of 0.1 s, about one second in
        // total. No step takes it past the green bar, so two hits close together end level.
        float 总减少值 = 红色血条.rect.width - 绿色血条.rect.width;
        float 每次减少 = 总减少值 / 10;
        for (int i = 0; i < 10; i++)
        {
            红色血条.sizeDelta -= new Vector2(Mathf.Min(每次减少, 红色血条.rect.width - 绿色血条.rect.width), 0);
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Enemy death is checked before player death. A victory opens once: a later hit in the same step
    /// (招架's counter, a 功法's cost) pays no second reward, but a player it kills still loses.
    /// </summary>
    private void 计算双方血量()
    {
        if (战斗中 && 敌人角色.血量 <= 0)
        {
            打开战斗结果(1);
            战斗中 = false;
        }
        if (玩家角色.血量 <= 0)
        {
            打开战斗结果(0);
            战斗中 = false;
        }
    }

    /// <summary>
    /// Prefers 功法 whenever either 血量 or 灵力 covers its cost, then a weapon with 耐久度 left; the enemy
    /// never picks 符咒, 逃跑 or 换装.
    /// </summary>
    private int 选择敌人额外行动()
    {
        if (敌人角色.功法 != null)
        {
            if (敌人角色.血量 >= 敌人角色.功法.消耗 || 敌人角色.灵力 >= 敌人角色.功法.消耗) return 1;
        }
        if (敌人角色.武器 != null)
        {
            if (敌人角色.武器.耐久度 > 0) return 3;
        }
        return 0;
    }
    /// <summary>
    /// Runs one extra action by its code for either side; 我方 is the actor, and each bar must belong
    /// to the matching fighter.
    /// </summary>
    private void 额外行动(int v, 角色 我方, 角色 敌方, Slider 我方血条, Slider 敌方血条, Slider 我方蓝条, Slider 敌方蓝条)
    {
        if (我方.血量 <= 0 || 敌方.血量 <= 0) return;
        int 扣血值 = 0;
        switch (v)
        {
            case 0:
                break;
            case 1:
                int 消耗 = 我方.功法.消耗;
                // Damage lands first; the cost is then paid from 灵力 if it covers all of it,
                // otherwise from 血量 through 扣血, which can kill the caster and wears the caster's
                // weapon.
                扣血值 = 我方.功法.攻击力;
                if (战斗中) StartCoroutine(提示字显示(string.Format("功法-{0}", 扣血值), 敌方血条));
                扣血(敌方, 扣血值, 敌方血条);
                if (我方.灵力 >= 消耗) 扣蓝(我方, 消耗, 我方蓝条);
                else 扣血(我方, 消耗, 我方血条);
                break;
            case 2:
                // Takes the 攻击力 of the first item with 种类 2 in the player's 消耗品背包 whichever side
                // acts; with none the hit is 0.
                int 符咒数量 = 玩家.单例.消耗品背包.Count;
                for (int j = 0; j < 符咒数量; j++)
                {
                    if (玩家.单例.消耗品背包[j].种类 == 2)
                    {
                        扣血值 = 玩家.单例.消耗品背包[j].攻击力;
                        break;
                    }
                }
                if (战斗中) StartCoroutine(提示字显示(string.Format("符咒-{0}", 扣血值), 敌方血条));
                扣血(敌方, 扣血值, 敌方血条);
                break;
            case 3:
                // Example: 伤害加成 4 deals 20 and, with 韧性 5, costs 15 耐久度. The target's own 武器 also
                // wears inside 扣血.
                扣血值 = 我方.武器.伤害加成 * 5;
                if (战斗中) StartCoroutine(提示字显示(string.Format("武器-{0}", 扣血值), 敌方血条));
                扣血(敌方, 扣血值, 敌方血条);
                我方.武器.耐久度 -= Mathf.Clamp(扣血值 - 我方.武器.韧性, 0, 我方.武器.耐久度);
                // A worn-out weapon is unequipped. Only the player gets it back into the 武器背包 and
                // is told.
                if (我方.武器.耐久度 <= 0)
                {
                    if (我方.角色类型 == "玩家")
                    {
                        玩家.单例.武器背包.Add(我方.武器);
                        数据.单例.首页脚本.提示("您的武器已报废");
                    }
                    我方.武器 = null;
                }
                break;
            case 4:
                // 比速 is 0.5 plus a hundredth of the speed ratio: 速度 200 against 100 gives 0.52.
                float 比速 = 我方.速度 / 敌方.速度/100f + 0.5f;
                float RandomValue = Random.Range(0f, 1f);
                逃跑(RandomValue <= 比速);
                break;
            case 5:
                换装();
                break;
            default:
                break;
        }
    }

    private void 扣蓝(角色 我方, int 消耗, Slider 蓝条)
    {
        // Unlike 扣血, this neither animates a bar nor checks for deaths.
        我方.灵力 -= Mathf.Clamp(消耗, 0, 我方.灵力);
        蓝条.transform.GetChild(3).GetComponent<Text>().text = string.Format("{0}/{1}", 我方.灵力, 我方.灵力上限);
        蓝条.value = 我方.灵力;
    }

    /// <summary>
    /// The player's action: puts on the first weapon in the bag that still has 耐久度; the weapon worn until
    /// then goes back into the bag.
    /// </summary>
    private void 换装()
    {
        // Weapons put back broken by the 武器 action have 耐久度 0 or less and are skipped.
        武器 新武器 = 玩家.单例.武器背包.Find(w => w.耐久度 > 0);
        if (新武器 == null)
        {
            数据.单例.首页脚本.提示("背包中没有可换的武器");
            return;
        }
        玩家.单例.武器背包.Remove(新武器);
        if (玩家角色.武器 != null) 玩家.单例.武器背包.Add(玩家角色.武器);
        玩家角色.武器 = 新武器;
        if (战斗中) StartCoroutine(提示字显示(string.Format("换装-{0}", 新武器.名称), 玩家红蓝[0]));
        // Redraws the player's stats and slots for the new weapon; this also snaps the red bar to
        // the green one.
        初始化玩家(玩家角色);
    }
    private void 逃跑(bool 逃跑结果)
    {
        if (逃跑结果)
        {
            // Cleared before the result opens, so the remaining steps and the round update are
            // skipped.
            战斗中 = false;
            打开战斗结果(2);
        }
        else
        {
            if (战斗中) StartCoroutine(提示字显示("逃跑失败", 玩家红蓝[0]));
        }

    }
    IEnumerator 提示字显示(string str, Slider slider)
    {
        // Parented to the slider, so the text rises over the bar it refers to.
        GameObject 提示文本 = Instantiate(战斗提示文本, slider.transform);
        战斗结束后还在的提示文本.Add(提示文本);
        提示文本.GetComponent<Text>().text = str;
        // Rises one unit every 0.01 s for 50 steps, at least 50 frames in all, then leaves the
        // list and is destroyed.
        for (int i = 0; i < 50; i++)
        {
            提示文本.GetComponent<RectTransform>().anchoredPosition += Vector2.up;
            yield return new WaitForSeconds(0.01f);
        }
        战斗结束后还在的提示文本.Remove(提示文本);
        Destroy(提示文本);
    }

    void 关闭战斗场景()
    {
        if (战斗结束后还在的提示文本.Count > 0)
        {
            for (int i = 0; i < 战斗结束后还在的提示文本.Count; i++)
            {
                Destroy(战斗结束后还在的提示文本[i]);
            }
        }
        战斗中 = false;
        战斗结果面板.SetActive(false);
        gameObject.SetActive(false);
    }

    public void 打开战斗结果(int v)////0玩家失败1玩家胜利2玩家逃跑
    {
        // v indexes this array: 0 defeat, 1 victory, 2 escape.
        string[] 战斗结果List = new string[] { "失败", "胜利", "逃跑成功" };
        战斗结果面板.SetActive(true);
        战斗结果[0].text = 战斗结果List[v];
        // Destroy is deferred to the end of the frame, so childCount and the indexes stay valid
        // while the loop clears the old buttons.
        for (int i = 0, n = 战斗结果按钮.childCount; i < n; i++) Destroy(战斗结果按钮.GetChild(i).gameObject);
        if (v == 0)//////////失败，死亡，开始选择下一世
        {
            战斗结果[1].text = string.Format("你选择的游戏难度是：({0})\n这一世，你获得了{1}积分", 玩家.单例.难度名称, 玩家.单例.评分);
            数据.单例.游戏首页脚本.更新玩家面板();////玩家数据保存之前处理
            GameObject button = Instantiate(Resources.Load("预制体/蓝色按钮", typeof(GameObject)) as GameObject, 战斗结果按钮);
            button.transform.GetChild(0).GetComponent<Text>().text = "重新开始";
            // Restart: closes the battle, hides the home page, deletes the save named by the 存档
            // PlayerPrefs key, then rebuilds the save list.
            button.GetComponent<Button>().onClick.AddListener(() =>
            {
                关闭战斗场景();
                数据.单例.游戏首页脚本.gameObject.SetActive(false);
                存档类.删档(PlayerPrefs.GetString("存档"));
                存档类.更新已故列表();
                数据.单例.存档脚本.初始化选择存档面板();
            });
        }
        else if (v == 1)/////胜利，返回游戏
        {
            int 奖励 = 敌人角色.奖励;
            功法 掉落功法 = 敌人角色.功法;
            武器 掉落武器 = 敌人角色.武器;
            string 文本 = string.Format("获得{0}两黄金\n", 奖励);
            玩家.单例.黄金 += 奖励;
            // Random.Range with int arguments excludes 100, so 0–50 is 51 of 100 values: a 51%
            // chance to drop the enemy's weapon, if it has one.
            int 随机数 = Random.Range(0, 100);
            if (随机数 <= 50 && 掉落武器 != null)
            {
                文本 += string.Format("获得{0}\n", 掉落武器.名称);
                玩家.单例.武器背包.Add(掉落武器);
            }
            战斗结果[1].text = 文本;
            数据.单例.游戏首页脚本.更新玩家面板();////角色最终状态界面处理
            GameObject button = Instantiate(Resources.Load("预制体/黄色按钮", typeof(GameObject)) as GameObject, 战斗结果按钮);
            button.transform.GetChild(0).GetComponent<Text>().text = "确定";
            button.GetComponent<Button>().onClick.AddListener(() => { 关闭战斗场景(); });
            // The victory is saved at once, before 确定 is pressed.
            存档类.存档(PlayerPrefs.GetString("存档"));
        }
        else////逃跑状态，返回游戏
        {
            // An escape shows no result: the panel opened above is hidden again within this call.
            关闭战斗场景();
            数据.单例.首页脚本.提示("逃跑成功");
            存档类.存档(PlayerPrefs.GetString("存档"));
        }
    }
}
