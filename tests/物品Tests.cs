/*
 * xUnit checks on item and character data read through 数据.单例 and the materials XML. The
 * constructor rebuilds the scene and starts a new life before each test, so bag contents from one
 * test do not reach the next. The tests cover stacking rules for the material and consumable bags,
 * stats from each item's table, glow images, talents that scale max HP, and breakthrough values.
 */
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class 物品Tests
{
    public 物品Tests()
    {
        场景.搭建();
        场景.新的一世(1, 0);
    }

    [Fact]
    public void 材料来自数据_入包同种同品质同类型叠加_否则新增()
    {
        Assert.Equal(new[] { "铁矿", "玄铁" }, 数据.单例.矿石列表.Select(c => c.名称));
        Assert.Equal(new[] { "灵草", "仙草" }, 数据.单例.药草列表.Select(c => c.名称));
        Assert.Equal(4, 数据.单例.材料列表.Count);
        材料 玄铁 = 数据.单例.矿石列表[1];
        Assert.Equal((0, 1, 1, 100L, 1, 2), (玄铁.材料种类, 玄铁.品质, 玄铁.类型, 玄铁.价值, 玄铁.合成结果, 玄铁.等级));
        Assert.Equal(new[] { 40, 30, 20, 8, 2 }, 玄铁.合成概率);
        Assert.Equal(("下品框", true, "名器", "药草灵草仙草神草"), (数据.单例.药草列表[1].底图, 数据.单例.药草列表[1].发光, 数据.单例.药草列表[1].发光图, 数据.单例.药草列表[1].图标));

        XmlDocument x = new XmlDocument();
        x.LoadXml((Resources.Load("数据/材料", typeof(TextAsset)) as TextAsset).text);
        // These take the second child of the first and second top-level nodes, which the final
        // assertion shows are 玄铁 and 仙草.
        XmlNode 矿石 = x.DocumentElement.ChildNodes[0].ChildNodes[1];
        XmlNode 药草 = x.DocumentElement.ChildNodes[1].ChildNodes[1];
        玩家 p = 玩家.单例;
        // Both calls build the same material with the same second argument, so they stack: 2 + 3 =
        // 5. The herb has no count, adds 1, and gets its own entry.
        p.材料入包(new 材料(矿石, 0), 2);
        p.材料入包(new 材料(矿石, 0), 3);
        p.材料入包(new 材料(药草, 1));
        Assert.Equal(new[] { ("玄铁", 5L), ("仙草", 1L) }, p.材料背包.Select(c => (c.名称, c.数量)));
    }

    [Fact]
    public void 消耗品入包_灵石叠加_丹药从不叠加()
    {
        玩家 p = 玩家.单例;
        p.消耗品入包(new 消耗品(0, 1, 0), 2);
        p.消耗品入包(new 消耗品(0, 1, 0), 3);
        p.消耗品入包(new 消耗品(1, 0, 0), 5);
        p.消耗品入包(new 消耗品(1, 0, 0), 5);
        // The 灵石 entries (first argument 0) merge into 2 + 3 = 5. Each 丹药 (first argument 1) adds
        // one separate entry of 1, even though 5 was requested.
        Assert.Equal(new[] { 5L, 1, 1 }, p.消耗品背包.Select(c => c.数量));
    }

    [Fact]
    public void 武器和消耗品的数值来自各自的表()
    {
        武器 w = new 武器(1, 0);
        Assert.Equal("下品利器", w.名称);
        Assert.InRange(w.伤害加成, 2, 6);
        Assert.InRange(w.耐久度, 10, 30);
        Assert.InRange(w.韧性, 1, 4);
        // Price is durability + damage × 10 + toughness × 20. For example, 20 + 4 × 10 + 2 × 20 =
        // 100.
        Assert.Equal(w.耐久度 + w.伤害加成 * 10 + w.韧性 * 20, w.价值);
        消耗品 石 = new 消耗品(0, 2, 1);
        Assert.Equal(("上品仙石", 10000, 360, 3000000L, "上品框", "仙器"), (石.名称, 石.每月增加修为, 石.持续时间, 石.价值, 石.底图, 石.发光图));
        消耗品 丹 = new 消耗品(1, 1, 0);
        Assert.Equal("下品大补丸", 丹.名称);
        Assert.InRange(丹.突破值, 300, 2000);
        Assert.Equal(丹.突破值, 丹.价值);
        Assert.InRange(new 消耗品(1, 4, 3).突破值, 300000000000, 3000000000000);
        Assert.Equal((100, 1000L), (new 消耗品(2, 0, 0).攻击力, new 消耗品(2, 0, 0).价值));
    }

    [Fact]
    public void 新武器的发光图按类型_最低类型不发光()
    {
        for (int l = 0; l < 5; l++)
        {
            武器 w = new 武器(2, l);
            Assert.Equal(l > 0, w.发光);
            // Types 0 and 1 both read index 0, and only type 0 does not glow. Type 3 reads index
            // 2.
            Assert.Equal(数据.单例.类型对应发光图[l > 0 ? l - 1 : 0], w.发光图);
        }
    }

    [Fact]
    public void 天赋来自数据_31和46使血量上限成1点8倍()
    {
        Assert.Equal(new[] { 9, 31, 46, 50 }, 数据.单例.天赋列表.Cast<XmlNode>().Select(n => new 天赋("", "", n).编号));
        角色 r = 玩家.单例.玩家角色;
        r.血量上限 = 100;
        r.天赋.Add(31);
        r.天赋.Add(46);
        // The talents are added after the setter has run, yet the 100 still reads back as 180. So
        // the 1.8 factor takes effect without 血量上限 being assigned again.
        Assert.Equal(180, r.血量上限);
    }

    [Fact]
    public void 突破_境界最后一步数值三倍_两段境界()
    {
        角色 r = 玩家.单例.玩家角色;
        (int 大境界, int 小境界, long 修为, int 血量)[] 例子 =
        {
            (2, 2, 900, 240), (2, 3, 2700, 720), (0, 3, 100, 60), (0, 9, 300, 180),
        };
        // Each realm's last minor step triples the values. In realm 2 the last step is 3
        // (900→2700, 240→720). In realm 0 it is 9 (100 at step 3, 300 at step 9).
        foreach (var e in 例子)
        {
            r.大境界 = e.大境界;
            r.小境界 = e.小境界;
            突破 t = new 突破(数据.单例.突破相关列表[e.大境界]);
            Assert.Equal((e.修为, e.血量), (t.突破所需修为, t.血量奖励2));
        }
    }
}
