/*
 * Tests for what happens after a battle: victory, escape, defeat and restart, plus difficulty
 * labels. Each battle test makes an enemy with 备战.新敌人, starts the fight with 场景.开战, and runs one
 * 备战.回合. It then checks the result texts, the PlayerPrefs save keys and which panels are active.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class 结果Tests
{
    [Fact]
    public void 胜利_奖励入黄金并存档_读回临时存档和读档还原玩家()
    {
        角色 敌 = 备战.新敌人();
        玩家 p = 玩家.单例;
        角色 我 = p.玩家角色;
        我.天赋.Add(31);
        我.功法 = new 功法(1, 1);
        p.武器背包.Add(new 武器(1, 1));
        p.消耗品入包(new 消耗品(2, 0, 0));
        p.消耗品入包(new 消耗品(0, 1, 1), 3);
        敌.血量 = 100;
        场景.开战(敌, 2);
        备战.回合();
        Assert.Equal("胜利", 场景.战斗结果[0].text);
        Assert.Equal(敌.奖励, p.黄金);
        Assert.StartsWith($"获得{敌.奖励}两黄金", 场景.战斗结果[1].text);
        // The save is captured before 新的一世(0, 3) overwrites the player. The later checks of
        // difficulty 1 and map 0 can only pass if 读档 restored them.
        string 存档 = PlayerPrefs.GetString("存档1");
        (string, int, int, int, int) 角色数值 = (我.名称, 我.血量, 我.血量上限, 我.战力, 我.速度);

        场景.新的一世(0, 3);
        p.读档(JsonUtility.FromJson<临时存档>(存档));
        Assert.Equal(敌.奖励, p.黄金);
        Assert.Equal(1, p.难度);
        Assert.Equal(0, p.所在地图);
        Assert.Equal(角色数值, (p.玩家角色.名称, p.玩家角色.血量, p.玩家角色.血量上限, p.玩家角色.战力, p.玩家角色.速度));
        Assert.Equal(我.功法.攻击力, p.玩家角色.功法.攻击力);
        Assert.Equal("中品仙石", p.消耗品背包[1].名称);
        Assert.Equal(3, p.消耗品背包[1].数量);
        Assert.Equal(new 武器(1, 1).名称, p.武器背包.Single().名称);
        // Loading also leaves every card pool flag true and sets draw probability 1 to 0.15.
        Assert.True(p.卡池.All(b => b));
        Assert.Equal(0.15f, p.玩家抽卡.抽卡概率[1]);
    }

    [Fact]
    public void 逃跑成功_关闭战斗_提示并存档()
    {
        角色 敌 = 备战.新敌人();
        // The key is deleted first, so HasKey later proves the escape itself wrote the save.
        PlayerPrefs.DeleteKey("存档1");
        场景.开战(敌, 4);
        备战.回合();
        Assert.Equal(new[] { "逃跑成功" }, 提示字.记录);
        Assert.False(数据.单例.战斗脚本.gameObject.activeSelf);
        Assert.True(PlayerPrefs.HasKey("存档1"));
    }

    [Fact]
    public void 失败后重新开始_删档_记入已故_隐藏首页_存档面板显示空位()
    {
        角色 敌 = 备战.新敌人();
        角色 我 = 玩家.单例.玩家角色;
        // Slots 1 and 2 are filled before the loss. Restart then erases slot 1 only, and slot 2
        // still lists the character.
        存档类.存档("存档1");
        存档类.存档("存档2");
        // The player has 1 HP and speed 1, and the enemy has speed 100 and a new 功法. The test
        // expects this single round to end in 失败.
        我.血量 = 1;
        我.速度 = 1;
        敌.速度 = 100;
        敌.功法 = new 功法(2, 0);
        场景.开战(敌, 0);
        备战.回合();
        Assert.Equal("失败", 场景.战斗结果[0].text);
        Assert.Equal("你选择的游戏难度是：(普通)\n这一世，你获得了1积分", 场景.战斗结果[1].text);
        Button 重新开始 = 场景.战斗结果按钮.GetChild(0).GetComponent<Button>();
        Assert.Equal("重新开始", 重新开始.transform.GetChild(0).GetComponent<Text>().text);
        int 已故人数 = 数据.单例.已故角色列表.Count;

        // The click is invoked directly. The test checks that it deletes slot 1, appends to the
        // 已故角色 record, and switches the panels.
        重新开始.onClick.Invoke();
        Assert.False(PlayerPrefs.HasKey("存档1"));
        Assert.Equal(已故人数 + 1, 数据.单例.已故角色列表.Count);
        Assert.Equal(我.名称, JsonUtility.FromJson<已故角色记录>(PlayerPrefs.GetString("已故角色")).列表.Last().名称);
        Assert.False(数据.单例.战斗脚本.gameObject.activeSelf);
        Assert.False(数据.单例.游戏首页脚本.gameObject.activeSelf);
        Assert.True(数据.单例.存档脚本.gameObject.activeSelf);
        Assert.Equal("存档1：空存档", 场景.存档文本[0].text);
        Assert.Equal($"存档2：{我.名称}，凡间六州", 场景.存档文本[1].text);
    }

    [Fact]
    public void 难度名称_评分_存档基本信息的mode()
    {
        场景.搭建();
        string[] 名称 = { "简单", "普通", "困难" };
        double[] 评分 = { 0.2, 1, 0.3 };
        for (int i = 0; i < 3; i++)
        {
            玩家.单例.难度 = i;
            Assert.Equal(名称[i], 玩家.单例.难度名称);
            Assert.Equal(评分[i], 玩家.单例.评分);
        }
        float[] mode = { 0.2f, 1, 0.3f, 0 };
        // Modes 0 to 2 equal the difficulty scores, and 3 gives 0.
        for (int i = 0; i < 4; i++) Assert.Equal(mode[i], new 存档基本信息("", 0, 0, 0, "", "", i, new int[3]).mode);
    }
}
