/*
 * Each test sets up a fresh life and enemy through 备战.新敌人 and opens a battle with one action
 * toggle on: 1 for 功法, 2 for 符咒, 3 for the weapon and 5 for 换装. One round then runs, and the hint
 * texts recorded by 提示字, the stats and the panel texts are checked.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class 战斗Tests
{
    [Fact]
    public void 功法_造成攻击力_先付灵力_灵力不够付血量()
    {
        // The loop runs twice, with 1000 灵力 and then 0, so the cost is paid first from 灵力 and then
        // from health.
        for (int 灵力 = 1000; 灵力 >= 0; 灵力 -= 1000)
        {
            角色 敌 = 备战.新敌人();
            角色 我 = 玩家.单例.玩家角色;
            我.功法 = new 功法(2, 1);
            我.灵力上限 = 1000;
            我.灵力 = 灵力;
            // Setting the enemy's health equal to the technique's attack makes one hit kill it.
            敌.血量 = 我.功法.攻击力;
            场景.开战(敌, 1);
            备战.回合();
            Assert.Equal($"功法-{我.功法.攻击力}", 提示字.记录[0]);
            Assert.Equal(0, 敌.血量);
            Assert.Equal($"0/{敌.血量上限}", 场景.敌人文本[3].text);
            Assert.Equal(灵力 > 0 ? 1000 - 我.功法.消耗 : 0, 我.灵力);
            Assert.Equal(灵力 > 0 ? 10000 : 10000 - 我.功法.消耗, 我.血量);
            // Paying after the kill opens no second result: the reward comes once.
            Assert.Equal(敌.奖励, 玩家.单例.黄金);
        }

        // A cost paid with the last of the player's health: the reward still comes once, and the
        // battle is lost.
        角色 敌人 = 备战.新敌人();
        角色 玩家角色 = 玩家.单例.玩家角色;
        玩家角色.功法 = new 功法(2, 1);
        玩家角色.血量 = 玩家角色.功法.消耗;
        敌人.血量 = 玩家角色.功法.攻击力;
        场景.开战(敌人, 1);
        备战.回合();
        Assert.Equal("失败", 场景.战斗结果[0].text);
        Assert.Equal(敌人.奖励, 玩家.单例.黄金);
    }

    [Fact]
    public void 武器_造成伤害加成五倍并磨损_报废后回背包_按钮隐藏退回不行动()
    {
        角色 敌 = 备战.新敌人();
        角色 我 = 玩家.单例.玩家角色;
        武器 武器 = 我.武器 = new 武器(0, 0);
        武器.耐久度 = 1000;
        敌.血量 = 武器.伤害加成 * 5;
        场景.开战(敌, 3);
        备战.回合();
        Assert.Equal($"武器-{武器.伤害加成 * 5}", 提示字.记录.Single());
        // Wear is the damage minus 韧性: with 1000 durability, the weapon loses 伤害加成×5 − 韧性.
        Assert.Equal(1000 - (武器.伤害加成 * 5 - 武器.韧性), 武器.耐久度);
        Assert.Same(武器, 我.武器);

        敌 = 备战.新敌人();
        我 = 玩家.单例.玩家角色;
        武器 = 我.武器 = new 武器(0, 0);
        武器.耐久度 = 1;
        场景.开战(敌, 3);
        备战.回合();
        Assert.Equal($"武器-{武器.伤害加成 * 5}", 提示字.记录[0]);
        Assert.Contains("您的武器已报废", 提示字.记录);
        Assert.Null(我.武器);
        Assert.Equal(new[] { 武器 }, 玩家.单例.武器背包);
        // With the weapon broken, toggle 3 is hidden, so the next round must take no weapon
        // action.
        Assert.False(场景.操作按钮[3].gameObject.activeSelf);
        提示字.记录.Clear();
        备战.回合();
        Assert.DoesNotContain(提示字.记录, s => s.StartsWith("武器-"));
    }

    [Fact]
    public void 换装_换上背包里的武器_旧的回包_背包没有武器只提示()
    {
        角色 敌 = 备战.新敌人();
        角色 我 = 玩家.单例.玩家角色;
        武器 旧 = 我.武器 = new 武器(0, 0);
        武器 新 = new 武器(1, 2);
        玩家.单例.武器背包.Add(新);
        场景.开战(敌, 5);
        备战.回合();
        Assert.Same(新, 我.武器);
        Assert.Equal(new[] { 旧 }, 玩家.单例.武器背包);
        Assert.Equal($"战斗力：{我.战力}", 场景.玩家文本[1].text);
        Assert.Equal($"换装-{新.名称}", 提示字.记录[0]);
        // Clicking the first gear slot's button opens 物品详情 for the weapon now equipped.
        场景.玩家装备[0].GetChild(0).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(新.名称, 场景.物品详情文本[0].text);

        敌 = 备战.新敌人();
        场景.开战(敌, 5);
        备战.回合();
        Assert.Null(玩家.单例.玩家角色.武器);
        Assert.Equal("背包中没有可换的武器", 提示字.记录[0]);
    }

    [Fact]
    public void 早一步被打死的一方_后面几步不出手也不挨打()
    {
        角色 敌 = 备战.新敌人();
        敌.功法 = new 功法(1, 1);
        敌.战力 = 1000;
        敌.血量 = 100;
        玩家.单例.消耗品背包.Add(new 消耗品(2, 0, 0));
        场景.开战(敌, 2);
        备战.回合();
        // The enemy would hit for 1000 with its technique, but the player, at speed 1000, kills it
        // first with the talisman, so only that hint appears and the player keeps 10000 health.
        Assert.Equal(new[] { "符咒-100" }, 提示字.记录);
        Assert.Equal(0, 敌.血量);
        Assert.Equal(10000, 玩家.单例.玩家角色.血量);
    }
}
