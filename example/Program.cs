/*
 * Drives the game from a text script read on standard input. Main loads saved prefs and an
 * optional random seed, then calls Start to reach the first playable scene. It then feeds each
 * input line to Run until input ends or a quit is requested. Run sends each command to Click,
 * Call, Show, a scene load or StandIn frame stepping. Show uses Print and Describe to dump the
 * active hierarchy, and every lookup searches StandIn.objects by name.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 启动程序：先进 Init 场景，然后按标准输入的命令一行一行地玩
/// click 按钮 | key 键 | wait 秒 | call 物体 方法 [参数] | load 场景 | show [物体] | quit
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        Console.InputEncoding = new UTF8Encoding(false);
        // The first argument names the prefs file and defaults to game.prefs; CoinManager reads
        // the currency totals from these prefs.
        PlayerPrefs.Load(args.Length > 0 ? args[0] : "game.prefs");
        // 给了随机种子时，同一脚本每次玩出同样的结果
        if (args.Length > 1)
        {
            UnityEngine.Random.InitState(int.Parse(args[1]));
        }
        Start();
        string line;
        // The loop stops at end of input or once a quit has been requested, whichever comes first.
        while (!StandIn.quitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        StandIn.Quit();
        // UnityCallSDK 的倒计时线程不会拦住退出
        Environment.Exit(0);
    }

    /// <summary>
    /// 进 Init 场景，跑帧直到它自己加载的 Home 过完第一帧
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Init");
        // The 600-frame cap bounds the wait if Init never switches scenes; the script then starts
        // with Init still active.
        for (int i = 0; i < 600 && SceneManager.GetActiveScene().name == "Init"; i++)
        {
            StandIn.Frame();
        }
        StandIn.Frame();
    }

    public static void Run(string line)
    {
        // Tabs and repeated spaces both separate words, so a line of only whitespace yields no
        // words and is skipped like a # line.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        // Each command is echoed so the output lines up with the script that produced it.
        Console.WriteLine("> " + line.Trim());
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "click": Click(arg); break;
            // Key names match case-insensitively, so "space" and "Space" both parse; the key is
            // passed to a single 1/60-second frame.
            case "key": StandIn.Frame(1 / 60f, (KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
            case "wait": StandIn.Run(float.Parse(arg)); break;
            // Every word after the method name is passed on as a string argument.
            case "call": Call(arg, words[2], words.Skip(3).ToArray()); break;
            case "load": SceneManager.LoadScene(arg); break;
            case "show": Show(arg); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("不认识的命令：" + words[0]); break;
        }
    }

    /// <summary>
    /// 点一个激活物体上的按钮（按钮关闭或不可交互时点不动），然后过一帧
    /// </summary>
    public static bool Click(string name)
    {
        // Only objects active in the hierarchy qualify; if several share the name, the first one
        // that carries a Button is used.
        Button button = StandIn.objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null || !button.enabled || !button.interactable)
        {
            Console.WriteLine(button == null ? "没有可点的按钮：" + name : "按钮不可用：" + name);
            return false;
        }
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            // A throwing listener is logged instead of ending the run, and the frame below still
            // advances.
            Debug.LogError(e);
        }
        StandIn.Frame();
        return true;
    }

    /// <summary>
    /// 调用物体上某个组件（或物体本身）的公共方法，SDK 和游戏代码就是这样调进来的
    /// </summary>
    public static object Call(string objectName, string method, params string[] args)
    {
        // 没有激活的同名物体时用第一个未激活的，像握着引用的游戏代码那样
        GameObject go = GameObject.Find(objectName) ?? StandIn.objects.FirstOrDefault(g => g.name == objectName);
        if (go == null)
        {
            Console.WriteLine("没有物体：" + objectName);
            return null;
        }
        foreach (object target in new object[] { go }.Concat(go.GetComponents<Component>()))
        {
            // 回调参数（Action）不占命令里的参数，调用时只打一行日志
            MethodInfo m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == method
                && x.GetParameters().Count(p => p.ParameterType != typeof(Action)) == args.Length);
            if (m == null)
            {
                continue;
            }
            int next = 0;
            // Values are built left to right: a method (int, Action) called with args ["5"] moves
            // next from 0 to 1 and gets [5, a logging Action].
            object[] values = m.GetParameters().Select(p => p.ParameterType == typeof(Action)
                ? (object)new Action(() => Debug.Log(method + " 回调"))
                : Convert.ChangeType(args[next++], p.ParameterType)).ToArray();
            try
            {
                object result = m.Invoke(target, values);
                if (result != null)
                {
                    GameObject made = result as GameObject;
                    // A returned GameObject is printed with its description and world position;
                    // any other non-null result is printed with ToString.
                    Console.WriteLine(made != null ? Describe(made) + " @" + made.transform.position : result.ToString());
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                // Exceptions from the invoked method arrive wrapped, so the inner one is the one
                // logged.
                Debug.LogError(e.InnerException);
                return null;
            }
        }
        Console.WriteLine("没有方法：" + objectName + "." + method);
        return null;
    }

    /// <summary>
    /// 先打印代币，再打印物体下（或整个场景里）激活的物体，带文字、显示的图片和按钮状态
    /// </summary>
    public static void Show(string name)
    {
        Console.WriteLine("金币 " + CoinManager.Coins + "  钻石 " + CoinManager.Gens + "  地图 " + CoinManager.Maps);
        // With no name every active root is listed; with a name only the first match active in the
        // hierarchy is listed.
        var roots = name == null
            ? StandIn.objects.Where(g => g.transform.parent == null && g.activeSelf)
            : StandIn.objects.Where(g => g.name == name && g.activeInHierarchy).Take(1);
        foreach (GameObject go in roots.ToList())
        {
            Print(go, 0);
        }
    }

    static void Print(GameObject go, int depth)
    {
        // Each level adds two spaces of indent; for example, depth 2 prints four spaces before the
        // description.
        Console.WriteLine(new string(' ', depth * 2) + Describe(go));
        foreach (Transform child in go.transform)
        {
            // Inactive children, and everything beneath them, are left out.
            if (child.gameObject.activeSelf)
            {
                Print(child.gameObject, depth + 1);
            }
        }
    }

    static string Describe(GameObject go)
    {
        string s = go.name;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        // Newlines are escaped so each object stays on one output line.
        if (text != null) s += " \"" + text.text.Replace("\n", "\\n") + "\"";
        if (image != null && image.overrideSprite != null) s += " [" + image.overrideSprite.name + "]";
        if (button != null) s += button.enabled && button.interactable ? " <按钮>" : " <按钮 不可用>";
        return s;
    }
}
