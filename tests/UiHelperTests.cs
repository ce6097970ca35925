using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiHelperTests : PlayTest
{
    // Job 39: CheckTuto shows the tutorial's key and button sprites, width and text; TutoPanelOff hides it.
    [Fact]
    public void TutorialShowsTheAskedStep()
    {
        Sprite key = new Sprite(), button = new Sprite();
        var panel = new GameObject("Panel");
        var tuto = Make<TutorialUI>("Tuto", t =>
        {
            Set(t, "tutoPanel", panel);
            foreach (var f in new[] { "pressText", "orText", "tutoText" }) Set(t, f, Make<TextMeshProUGUI>(f));
            Set(t, "keyImage", Make<Image>("Key")); Set(t, "buttonImage", Make<Image>("Button"));
            Set(t, "keySprites", new[] { new Sprite(), key }); Set(t, "buttonSprites", new[] { new Sprite(), button });
            Set(t, "strings", new[] { "walk", "run" }); Set(t, "floats", new[] { 300f, 420f });
            Set(t, "rectTransform", new GameObject("Box").AddComponent<RectTransform>());
        });
        panel.SetActive(false);
        Frames(1);
        tuto.CheckTuto(1);
        Assert.True(panel.activeSelf);
        Assert.Same(key, Get<Image>(tuto, "keyImage").sprite);
        Assert.Same(button, Get<Image>(tuto, "buttonImage").sprite);
        Assert.Equal(new Vector2(420, 100), Get<RectTransform>(tuto, "rectTransform").sizeDelta);
        Assert.Equal(("Press ", " or ", "run"), (Get<TextMeshProUGUI>(tuto, "pressText").text, Get<TextMeshProUGUI>(tuto, "orText").text, Get<TextMeshProUGUI>(tuto, "tutoText").text));
        tuto.TutoPanelOff();
        Assert.False(panel.activeSelf);
    }

    // Job 40: the list scrolls to a selected element below or above the view, with a margin, and
    // stays for one in view.
    [Fact]
    public void ScrollFollowsTheSelectedElement()
    {
        RectTransform Rect(string name, float height, Transform parent)
        {
            var r = new GameObject(name).AddComponent<RectTransform>();
            r.sizeDelta = new Vector2(300, height);
            r.SetParent(parent, false);
            return r;
        }
        var scroll = Make<ScrollRect>("Scroll", s => { s.viewport = Rect("Viewport", 400, s.transform); s.content = Rect("Content", 1000, s.viewport); });
        GameObject Item(float y) => Make<EventSensitiveScrollRect>("Item", e =>
        {
            e.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(300, 100);
            e.transform.localPosition = new Vector3(0, y, 0);
        }, scroll.content).gameObject;
        GameObject low = Item(-700), top = Item(-50), mid = Item(-200);
        var events = Make<EventSystem>("EventSystem");

        events.SetSelectedGameObject(low);
        Frames(1);
        Assert.Equal(220f / 600f, scroll.normalizedPosition.y, 4);
        events.SetSelectedGameObject(top);
        Frames(1);
        Assert.Equal(1f, scroll.normalizedPosition.y);
        events.SetSelectedGameObject(mid);
        Frames(1);
        Assert.Equal(1f, scroll.normalizedPosition.y);
        Assert.Null(Host.lastException);
    }

    static (string text, int pos, char accepted) Type(TMP_InputValidator v, string text, char ch)
    {
        int pos = text.Length;
        char accepted = v.Validate(ref text, ref pos, ch);
        return (text, pos, accepted);
    }

    // Job 41: the digit validator takes digits only.
    [Fact]
    public void DigitValidatorTakesDigitsOnly()
    {
        var digits = ScriptableObject.CreateInstance<TMP_DigitValidator>();
        Assert.Equal(("127", 3, '7'), Type(digits, "12", '7'));
        Assert.Equal(("12", 2, '\0'), Type(digits, "12", 'a'));
    }

    // Job 41: typed digits fill the phone mask "(ddd) ddd-dddd"; separators missing are put back,
    // letters and digits past the mask are refused or dropped.
    [Fact]
    public void PhoneValidatorFillsTheMask()
    {
        var phone = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        string text = "";
        int pos = 0;
        foreach (char c in "5551234567") { Assert.Equal(c, phone.Validate(ref text, ref pos, c)); Assert.Equal(text.Length, pos); }
        Assert.Equal("(555) 123-4567", text);
        var r = Type(phone, text, '8');
        Assert.Equal((text, 14), (r.text, r.pos));
        Assert.Equal('\0', Type(phone, "(55", 'x').accepted);
        r = Type(phone, "(555", '1');
        Assert.Equal(("(555) 1", 7), (r.text, r.pos));
        r = Type(phone, "(555) 123", '4');
        Assert.Equal(("(555) 123-4", 11), (r.text, r.pos));
    }

    // Job 42: the button writes both selections, or the error while the placeholder one has none.
    [Fact]
    public void DropdownSampleWritesTheSelection()
    {
        TMP_Dropdown Drop(int value) => Make<TMP_Dropdown>("Drop", d => { d.AddOptions(new List<string> { "a", "b", "c" }); d.value = value; });
        TMP_Dropdown plain = Drop(1), withHolder = Drop(-1);
        var text = Make<TextMeshProUGUI>("Text");
        var sample = Make<DropdownSample>("Sample", s => { Set(s, "text", text); Set(s, "dropdownWithoutPlaceholder", plain); Set(s, "dropdownWithPlaceholder", withHolder); });
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
        withHolder.value = 2;
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n1 - 2", text.text);
    }

    static Item Item(string name)
    {
        var item = ScriptableObject.CreateInstance<Item>();
        Set(item, "itemName", name);
        return item;
    }

    // Job 43 (issue 2's second first test): the old inventory adds, finds and removes an Item.
    [Fact]
    public void OldInventoryAddsFindsAndRemovesAnItem()
    {
        Item key = Item("Key"), candle = Item("Candle");
        var inventory = Make<PlayerInventoryOld>("Player", p => Set(p, "items", new[] { key, candle }));
        Frames(1);
        inventory.AddItem("Key");
        Assert.True(inventory.TryHaveItem("Key", out Item found));
        Assert.Same(key, found);
        inventory.RemoveItem("Key");
        Assert.False(inventory.TryHaveItem("Key", out _));
    }

    // Job 43: a listed item not held is named but not had; an unknown one is neither; adding twice holds it once.
    [Fact]
    public void OldInventoryKnowsOnlyItsListedItems()
    {
        Item candle = Item("Candle");
        var inventory = Make<PlayerInventoryOld>("Player", p => Set(p, "items", new[] { candle }));
        Frames(1);
        Assert.False(inventory.TryHaveItem("Candle", out Item named));
        Assert.Same(candle, named);
        inventory.AddItem("Ghost");
        Assert.False(inventory.TryHaveItem("Ghost", out Item none));
        Assert.Null(none);
        inventory.AddItem("Candle"); inventory.AddItem("Candle");
        Assert.True(inventory.TryHaveItem("Candle", out _));
        inventory.RemoveItem("Candle");
        Assert.False(inventory.TryHaveItem("Candle", out _));
    }
}
