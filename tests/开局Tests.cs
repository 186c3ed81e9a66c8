/*
 * Checks the game's start-up against the one shared scene, which the constructor builds on the
 * first test only. The tests cover how 单例模式 picks its instance by wake order and how 单例基类 creates
 * its instance lazily. They also check the panel after a new life, the draw chances read from the
 * data, and the enemies generated from each map's table.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class 开局Tests
{
    public 开局Tests()
    {
        场景.搭建();
    }

    [Fact]
    public void 场景醒来_单例是场景里的物体_第二个数据物体自毁()
    {
        数据 场景里的数据 = 场景.数据物体.GetComponent<数据>();
        Assert.Same(场景里的数据, 数据.单例);
        Assert.Equal("玩家", 玩家.单例.gameObject.name);
        GameObject 第二个 = new GameObject("数据");
        第二个.AddComponent<数据>();
        // The second 数据's Awake destroys its own object, and a destroyed object compares equal to
        // null.
        Assert.True(第二个 == null);
        Assert.Same(场景里的数据, 数据.单例);

        // 甲 comes first in the scene, but 乙 wakes first: 乙 is the singleton and 甲 destroys itself.
        GameObject 甲 = new GameObject("甲"), 乙 = new GameObject("乙");
        // Both objects start inactive so that AddComponent does not wake them. Activating 甲 wakes
        // 先唤醒 first, which activates 乙, so 乙's 测试单例 wakes before 甲's.
        甲.SetActive(false);
        乙.SetActive(false);
        测试单例 醒得早 = 乙.AddComponent<测试单例>();
        甲.AddComponent<先唤醒>().另一个 = 乙;
        甲.AddComponent<测试单例>();
        甲.SetActive(true);
        Assert.Same(醒得早, 测试单例.单例);
        Assert.True(甲 == null);
    }

    class 测试单例 : 单例模式<测试单例> { }

    class 先唤醒 : MonoBehaviour
    {
        public GameObject 另一个;
        void Awake() => 另一个.SetActive(true);
    }

    class 计数单例 : 单例基类<计数单例>
    {
        public int 初始化次数;
        public override void Init()
        {
            初始化次数++;
        }
    }

    [Fact]
    public void 单例基类_首次读取时创建_只有一个实例_Init一次()
    {
        计数单例 a = 计数单例.单例;
        Assert.Same(a, 计数单例.单例);
        Assert.Equal(1, a.初始化次数);
        Assert.Same(临时存档.单例, 临时存档.单例);
    }

    [Fact]
    public void 新的一世_游戏首页显示新角色()
    {
        场景.新的一世(1, 0);
        角色 r = 玩家.单例.玩家角色;
        Assert.EndsWith("娃", r.名称);
        Assert.InRange(r.血量上限, 30, 100);
        // A new character starts at 筑基期一阶, aged 15岁1个月, with full health, no gold, and on map 0,
        // named 凡间六州.
        Assert.Equal(r.名称 + "(筑基期一阶)", 场景.玩家面板文本[0].text);
        Assert.Equal($"年龄：15岁1个月/{r.寿命}", 场景.玩家面板文本[1].text);
        Assert.Equal($"血量：{r.血量上限}/{r.血量上限}", 场景.玩家面板文本[2].text);
        Assert.Equal("黄金：0", 场景.玩家面板文本[7].text);
        Assert.Equal("所在地图：凡间六州", 场景.玩家面板文本[8].text);
    }

    [Fact]
    public void 抽卡概率_来自数据_冒险模式四色加倍()
    {
        场景.新的一世(1, 2);
        抽卡 卡 = 玩家.单例.玩家抽卡;
        float[] 普通 = 卡.抽卡概率;
        // The first six chances come from the data table, and the whole array sums to 1 within
        // four decimal places.
        Assert.Equal(new[] { 0.2f, 0.15f, 0.1f, 0.05f, 0.03f, 0.01f }, 普通.Take(6));
        Assert.Equal(1, 普通.Sum(), 4);
        Assert.Equal(250, 卡.奖励最小值[0]);
        Assert.Equal(1000, 卡.奖励最大值[0]);
        玩家.单例.冒险模式 = true;
        卡.初始化抽卡概率();
        // In 冒险模式, entries 0, 1, 4 and 5 double while entries 2 and 3 stay the same. Entry 6 stays
        // positive, and the total is still 1.
        foreach (int i in new[] { 0, 1, 4, 5 }) Assert.Equal(普通[i] * 2, 卡.抽卡概率[i]);
        foreach (int i in new[] { 2, 3 }) Assert.Equal(普通[i], 卡.抽卡概率[i]);
        Assert.Equal(1, 卡.抽卡概率.Sum(), 4);
        Assert.True(卡.抽卡概率[6] > 0);
    }

    [Fact]
    public void 敌人_按地图表生成_野兽无装备_神兽和修仙者带功法()
    {
        场景.新的一世(1, 1);
        bool[] 见过 = new bool[3];
        // 500 enemies make it very likely that all three of map 1's kinds appear, which the check
        // after the loop needs.
        for (int i = 0; i < 500; i++)
        {
            角色 敌 = new 角色(2);
            见过[敌.角色类型2] = true;
            Assert.Equal(new[] { "野兽", "神兽", "修仙者" }[敌.角色类型2], 敌.名称);
            Assert.Equal(4, 敌.大境界);
            if (敌.角色类型2 == 0)
            {
                // The bounds show the scaling for each kind: beasts reach up to 4 times the
                // table's 7999 health. Divine beasts reach up to 10 times that health and up to 3
                // times the reward.
                Assert.InRange(敌.血量上限, 2000, 7999 * 4);
                Assert.InRange(敌.奖励, 1500, 5999);
                Assert.Null(敌.武器);
                Assert.Null(敌.功法);
            }
            else if (敌.角色类型2 == 1)
            {
                Assert.InRange(敌.血量上限, 4000, 7999 * 10);
                Assert.InRange(敌.奖励, 4500, 5999 * 3);
                Assert.Null(敌.武器);
                Assert.NotNull(敌.功法);
            }
            else
            {
                Assert.InRange(敌.血量上限, 1000, 7999);
                Assert.InRange(敌.战力 - (敌.武器?.伤害加成 ?? 0), 100, 799);
                Assert.NotNull(敌.功法);
            }
        }
        Assert.All(见过, Assert.True);

        // Map 8's bounds pass int: stats stop at int.MaxValue and do not wrap when multiplied. Every
        // enemy's 灵力 starts full, and its maximum stays when 灵力 is spent.
        场景.新的一世(1, 8);
        for (int i = 0; i < 100; i++)
        {
            角色 敌 = new 角色(2);
            Assert.True(敌.血量上限 > 0 && 敌.战力 > 0);
            Assert.InRange(敌.灵力, 100000000, int.MaxValue);
            Assert.Equal(敌.灵力, 敌.灵力上限);
            敌.灵力 = 0;
            Assert.True(敌.灵力上限 > 0);
        }
    }
}
