// The example: builds and wakes the scene, then plays one battle as a user clicks and prints what the
// screen shows. Arguments: map (0–8), card colour (0–2), action (0–5), difficulty (0–2).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Defaults in header order: map 0, card colour 1, action 0, difficulty 1.
int[] 参数 = { 0, 1, 0, 1 };
// Arguments beyond four are ignored, missing ones keep their defaults, and a non-numeric argument
// makes int.Parse throw.
for (int i = 0; i < args.Length && i < 参数.Length; i++) 参数[i] = int.Parse(args[i]);

场景.搭建();
PlayerPrefs.SetString("存档", 数据.单例.存档脚本.存档名称[0]);
// Difficulty goes first and the map second, the reverse of the argument order.
场景.新的一世(参数[3], 参数[0]);
Console.WriteLine("== 新的一世 ==");
显示(场景.玩家面板文本);
Console.WriteLine("抽卡概率：" + string.Join(" ", 玩家.单例.玩家抽卡.抽卡概率));

角色 敌人 = new 角色(参数[1]);
场景.开战(敌人, 参数[2]);
Console.WriteLine(string.Format("== 战斗：{0} ==", 敌人.角色类型));
// Each pass plays one round, and the loop ends only once 场景.战斗中 turns false.
while (场景.战斗中)
{
    Console.WriteLine(场景.回合文本.text);
    数据.单例.战斗脚本.回合开始();
    显示(场景.敌人文本);
    显示(场景.玩家文本);
}

if (场景.战斗结果面板.activeSelf)
{
    Console.WriteLine("== 战斗结果 ==");
    显示(场景.战斗结果);
    // Only the first result button is used: its label is printed, then a click is simulated
    // through Invoke.
    if (场景.战斗结果按钮.childCount > 0)
    {
        Button 按钮 = 场景.战斗结果按钮.GetChild(0).GetComponent<Button>();
        Console.WriteLine("[" + 按钮.transform.GetChild(0).GetComponent<Text>().text + "]");
        按钮.onClick.Invoke();
    }
}
Console.WriteLine(string.Format("战斗面板：{0}，游戏首页：{1}", 数据.单例.战斗脚本.gameObject.activeSelf ? "打开" : "关闭", 数据.单例.游戏首页脚本.gameObject.activeSelf ? "打开" : "关闭"));
Console.WriteLine(PlayerPrefs.HasKey(PlayerPrefs.GetString("存档")) ? "已存档：" + PlayerPrefs.GetString("存档") : "无存档");
if (数据.单例.存档脚本.gameObject.activeSelf)
{
    Console.WriteLine("== 选择存档 ==");
    显示(场景.存档文本);
    Console.WriteLine("已故：" + string.Join("，", 数据.单例.已故角色列表.Select(r => r.名称 + " " + r.大境界名称 + " " + r.年龄)));
}
else 显示(场景.玩家面板文本);

// Newlines become spaces so each panel prints on one line, with texts separated by two spaces.
static void 显示(Text[] 文本)
{
    Console.WriteLine(string.Join("  ", 文本.Select(t => t.text.Replace("\n", " "))));
}
