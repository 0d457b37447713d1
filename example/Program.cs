/*
 * Does the Unity player's part for the game's scripts: builds the scene, then reads commands, one a
 * line, runs frames and delivers the UI events, and after each line prints what the screen shows.
 *   frames N           runs N frames of 1/30 s
 *   touch X Y          holds the pointer at screen point X, Y (the screen is 1280 x 720)
 *   release            lets the pointer go
 *   type TEXT          types TEXT into the nickname field, then ends the edit
 *   Type.method args   a button, toggle or editor-menu event, e.g. ShopController.buyImpro 1
 * A frame passes after each event, as it does between two clicks. At the end the save is kept.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
    const float FrameTime = 1 / 30f;

    public static void Main() {
        GameScene scene = GameScene.Build();
        bool quit = false;
        Application.quitting += () => quit = true;
        EngineHost.Step(FrameTime);
        Console.WriteLine(Describe(scene));

        string line;
        while(!quit && (line = Console.ReadLine()) != null) {
            line = line.Trim();
            if(line.Length == 0 || line.StartsWith("#"))
                continue;
            try {
                Run(scene, line);
                Console.WriteLine(Describe(scene));
            } catch(Exception e) {
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
        PlayerPrefs.Save();
    }

    static void Run(GameScene scene, string line) {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if(words[0] == "frames") {
            for(int i = int.Parse(words[1]); i > 0; i--)
                EngineHost.Step(FrameTime);
        } else if(words[0] == "touch") {
            EngineHost.Touch(float.Parse(words[1]), float.Parse(words[2]));
        } else if(words[0] == "release") {
            EngineHost.Release();
        } else if(words[0] == "type") {
            foreach(char symbol in line.Substring(4).Trim()) {
                scene.nameField.text += symbol;
                scene.menuInterface.inputChangeSymbol();
            }
            scene.menuInterface.inputSetName();
            EngineHost.Step(FrameTime);
        } else {
            Invoke(scene, words);
            EngineHost.Step(FrameTime);
        }
    }

    // Calls the public method on the scene's component of that type, as a persistent listener does.
    static void Invoke(GameScene scene, string[] words) {
        string[] target = words[0].Split('.');
        if(target.Length != 2)
            throw new ArgumentException("unknown command " + words[0]);
        MonoBehaviour component = scene.behaviours.FirstOrDefault(b => b.GetType().Name == target[0]);
        if(component == null)
            throw new ArgumentException("no " + target[0] + " in the scene");
        string[] args = words.Skip(1).ToArray();
        MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == target[1] && args.Length <= m.GetParameters().Length
                                 && args.Length >= m.GetParameters().Count(p => !p.IsOptional));
        if(method == null)
            throw new ArgumentException("no " + target[1] + " taking " + args.Length + " arguments on " + target[0]);
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[parameters.Length];
        for(int i = 0; i < parameters.Length; i++)
            values[i] = i < args.Length ? Convert(args[i], parameters[i].ParameterType) : parameters[i].DefaultValue;
        method.Invoke(component, values);
    }

    static object Convert(string text, Type type) {
        if(type.IsEnum)
            return Enum.Parse(type, text);
        if(type == typeof(string))
            return text;
        MethodInfo parse = type.GetMethod("Parse", new[] { typeof(string) });
        if(parse == null)
            throw new ArgumentException("can't take a " + type.Name);
        return parse.Invoke(null, new object[] { text });
    }

    public static string Describe(GameScene scene) {
        GameLogic logic = scene.gameLogic;
        PlayerController pl = scene.player;
        string screens = string.Join(",", new[] {
            Screen(logic.objMainMenu, "menu"), Screen(scene.shop.gameObject, "shop"), Screen(logic.objAchievementInterface, "achievements"),
            Screen(scene.menuInterface.subMenuAgainGame, "reset?"), Screen(logic.objGameInterface, "game"), Screen(logic.objEndGameMenu, "end")
        }.Where(s => s != null));
        string text = "[" + screens + "] status " + logic.getGameStatus() + " | " + logic.txtPlayerNickName.text + " | level " + pl.plLevel
            + " | points " + pl.pExp + " | health " + pl.pHealth + "/" + pl.pMaxHealth
            + " | impro " + pl.pImprDamage + "/" + pl.pImprHealth + "/" + pl.pImprSpeed + " | kits " + pl.pKitDamage + "/" + pl.pKitBody + "/" + pl.pKitSpeed
            + " | sound " + (PlayerPrefs.GetInt("Settings_Sound") == 1 ? "on" : "off");
        if(logic.objGamePlay.activeInHierarchy) {
            text += " | at " + Point(pl.playerTransform.position) + " heading " + pl.oldAngleRoatate.ToString("F0")
                + " | speed charge " + pl.objTmpSpeedAvailable.fillAmount.ToString("F2");
            foreach(Transform point in logic.objPoolQuestFirstPoint.Concat(logic.objPoolQuestPoints))
                if(point.gameObject.activeInHierarchy)
                    text += " | quest point " + Point(point.position);
            if(pl.trsQuestArrow.gameObject.activeInHierarchy) {
                float heading = (pl.trsQuestArrow.eulerAngles.z + 90) % 360; // the arrow's sprite points up
                text += " | arrow heading " + (heading > 180 ? heading - 360 : heading).ToString("F0");
            }
        }
        if(scene.shop.subConfirmMenuBuy.activeInHierarchy)
            text += " | dialog: " + scene.shop.subConfirmHeader.text + " " + scene.shop.subConfirmCost.text + " - " + scene.shop.subConfirmText.text;
        foreach(Transform content in new[] { scene.achievements.trsMainMenuContent, scene.achievements.trsEndRoundContent })
            if(content.gameObject.activeInHierarchy && content.childCount > 0)
                text += " | achievement: " + content.GetChild(content.childCount - 1).name;
        return text;
    }

    static string Point(Vector3 position) {
        return "(" + position.x.ToString("F2") + ", " + position.y.ToString("F2") + ")";
    }

    static string Screen(GameObject obj, string name) {
        return obj.activeInHierarchy ? name : null;
    }
}
