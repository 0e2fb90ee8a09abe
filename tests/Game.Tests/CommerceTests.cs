using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using quicksdk;
using UnityEngine;
using Xunit;

/// <summary>
/// Commerce jobs (shops, in-app purchase, VIP, backpack lottery, drawing box, mail and serial codes)
/// through the game's own code against the server stand-in.
/// </summary>
public class CommerceTests : IDisposable
{
    LoginScene scene = new LoginScene();
    TextWriter consoleOut = Console.Out;
    StringWriter log = new StringWriter();

    public CommerceTests()
    {
        // The game's log lines (Debug.Log) are also kept, for what it only reports there.
        Console.SetOut(new TeeWriter(consoleOut, log));
        scene.LogIn("Amy");
    }

    public void Dispose()
    {
        QuickSDK.payAnswersPaid = false;
        Console.SetOut(consoleOut);
        scene.Dispose();
    }

    static SWDApplication app { get { return SWDApplication.instance; } }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>Steps frames for a while (for things that must NOT happen).</summary>
    static void StepFor(double seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            EngineLoop.Step(GamePlayer.FrameTime);
            Thread.Sleep(2);
        }
    }

    // ---------- In-app purchase ----------

    /// <summary>The top-up store as its prefab holds it, with one package button as the template.</summary>
    static InAppPurchase_Manager TopUpStore()
    {
        GameObject root = new GameObject("InAppPurchaseRoot");
        root.SetActive(false);
        InAppPurchase_Manager store = root.AddComponent<InAppPurchase_Manager>();
        store.currentVip = Child(root, "Vip").AddComponent<UILabel>();
        store.currentExp = Child(root, "Exp").AddComponent<UIProgressBar>();
        store.expValue = Child(root, "ExpValue").AddComponent<UILabel>();
        store.levelupTip = Child(root, "LevelupTip");
        store.mainPanel = Child(root, "MainPanel");
        store.returnButton = Child(root, "Return");
        store.purchaseItem = Child(store.mainPanel, "PurchaseItem");
        InAppPurchase_PayButton button = store.purchaseItem.AddComponent<InAppPurchase_PayButton>();
        button.quantity = Child(store.purchaseItem, "Quantity").AddComponent<UILabel>();
        button.costMoney = Child(store.purchaseItem, "Cost").AddComponent<UILabel>();
        button.monthCard = Child(store.purchaseItem, "MonthCard");
        button.doubleQunatity = Child(store.purchaseItem, "Double");
        button.itemIcon = Child(store.purchaseItem, "Icon").AddComponent<UISprite>();
        store.purchaseItem.SetActive(false);
        root.SetActive(true);
        EngineLoop.Step(GamePlayer.FrameTime);
        return store;
    }

    /// <summary>A quicksdk build: the hub registers its SDK listener as its Awake does for that channel.</summary>
    static void UseQuickSdk()
    {
        app.sdkType = ENUM_SDKType.ENUM_SDKType_quicksdk;
        app.gameObject.AddComponent<QuickSDKEventHandler>().SetQuickSDKListener();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TopUpOrderGoesToTheSdkAndIsDeliveredOnlyWhenPaid(bool paid)
    {
        UseQuickSdk();
        QuickSDK.payAnswersPaid = paid;
        QuickSDK.getInstance().calls.Clear();
        InAppPurchase_Manager store = TopUpStore();

        // Only the package of this channel is listed.
        InAppPurchase_PayButton[] buttons = store.mainPanel.GetComponentsInChildren<InAppPurchase_PayButton>()
            .Where(b => b.gameObject != store.purchaseItem).ToArray();
        Assert.Equal(new[] { 9401 }, buttons.Select(b => b.payID));
        Assert.Equal("+60", buttons[0].quantity.text);

        buttons[0].SendMessage("OnClick");
        Assert.Same(buttons[0], InAppPurchase_PayButton.instance);
        LoginScene.StepUntil(() => InAppPurchase_PayButton.instance == null);

        Assert.Contains("pay gems_60", QuickSDK.getInstance().calls);
        Assert.Equal(paid, log.ToString().Contains("ShowConfirmWindow : 支付成功"));
    }
}

/// <summary>Writes to two writers.</summary>
class TeeWriter : TextWriter
{
    readonly TextWriter first, second;
    public TeeWriter(TextWriter first, TextWriter second) { this.first = first; this.second = second; }
    public override System.Text.Encoding Encoding { get { return first.Encoding; } }
    public override void Write(char value) { lock (this) { first.Write(value); second.Write(value); } }
    public override void Write(string value) { lock (this) { first.Write(value); second.Write(value); } }
    public override void WriteLine(string value) { lock (this) { first.WriteLine(value); second.WriteLine(value); } }
}
