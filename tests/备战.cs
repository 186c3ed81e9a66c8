using UnityEngine;
using Xunit;

// The singletons are static: the tests share the example's one scene and run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class 备战
{
    /// <summary>
    /// A new life on map 0 in save slot 存档1; the player is fast and hard to kill, the enemy a plain
    /// slow one with no gear, so that each test sets only what it checks.
    /// </summary>
    public static 角色 新敌人()
    {
        场景.搭建();
        PlayerPrefs.SetString("存档", "存档1");
        场景.新的一世(1, 0);
        角色 我 = 玩家.单例.玩家角色;
        我.速度 = 1000;
        我.血量上限 = 10000;
        我.血量 = 10000;
        角色 敌 = new 角色(0);
        敌.武器 = null;
        敌.功法 = null;
        敌.速度 = 1;
        敌.战力 = 1;
        敌.血量上限 = 100000;
        敌.血量 = 100000;
        提示字.记录.Clear();
        return 敌;
    }

    public static void 回合() => 数据.单例.战斗脚本.回合开始();
}
