/*
 * Tests several UI helpers: the tutorial panel, a scroll view that follows the EventSystem's
 * selection, the TextMeshPro input validators, a dropdown sample and the old player inventory.
 * Each test builds components with Make and writes private fields with Set. It runs frames where
 * the behaviour is driven by Unity callbacks, then reads results through Get or public members.
 * Two local helpers support the tests: Type feeds a single character to a validator, and Inventory
 * builds the old inventory from named Item assets.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiHelperTests : HauntScene
{
    // CheckTuto shows the step's sprites, width and text; TutoPanelOff hides the panel.
    [Fact]
    public void TutorialShowsTheAskedStep()
    {
        Sprite key = new Sprite(), button = new Sprite();
        var panel = new GameObject("Panel");
        var tuto = Make<TutorialUI>("Tuto", t =>
        {
            foreach (var f in new[] { "pressText", "orText", "tutoText" }) Set(t, f, Make<TextMeshProUGUI>(f));
            // Index 0 of both sprite arrays is null. Step 1 reads index 1 of every array, which is
            // why the test expects key, button, 420 and "run".
            Set(t, ("tutoPanel", panel), ("keyImage", Make<Image>("Key")), ("buttonImage", Make<Image>("Button")),
                ("keySprites", new[] { null, key }), ("buttonSprites", new[] { null, button }), ("strings", new[] { "walk", "run" }),
                ("floats", new[] { 300f, 420f }), ("rectTransform", new GameObject("Box").AddComponent<RectTransform>()));
        });
        // The panel starts hidden, so the first assertion shows that CheckTuto turned it on.
        panel.SetActive(false);
        Frames(1);
        tuto.CheckTuto(1);
        Assert.True(panel.activeSelf);
        Assert.Equal((key, button), (Get<Image>(tuto, "keyImage").sprite, Get<Image>(tuto, "buttonImage").sprite));
        // The width 420 is floats[1], and the height must come out as 100.
        Assert.Equal(new Vector2(420, 100), Get<RectTransform>(tuto, "rectTransform").sizeDelta);
        Assert.Equal("run", Get<TextMeshProUGUI>(tuto, "tutoText").text);
        tuto.TutoPanelOff();
        Assert.False(panel.activeSelf);
    }

    static RectTransform Rect(string name, float height, Transform parent)
    {
        var r = new GameObject(name).AddComponent<RectTransform>();
        r.sizeDelta = new Vector2(300, height);
        r.SetParent(parent, false);
        return r;
    }

    // The list scrolls, with a margin, to a selected item below or above the view, not to one in it.
    [Fact]
    public void ScrollFollowsTheSelectedElement()
    {
        var scroll = Make<ScrollRect>("Scroll", s => { s.viewport = Rect("Viewport", 400, s.transform); s.content = Rect("Content", 1000, s.viewport); });
        // Each item is an EventSensitiveScrollRect under the content, 100 units tall, placed by
        // its local y.
        GameObject Item(float y) => Make<EventSensitiveScrollRect>("Item", e =>
        {
            var r = e.gameObject.AddComponent<RectTransform>();
            r.sizeDelta = new Vector2(300, 100);
            r.localPosition = new Vector3(0, y, 0);
        }, scroll.content).gameObject;
        var events = Make<EventSystem>("EventSystem");
        // The cases run in order on the same scroll view, whose range is 600 (1000 of content
        // minus 400 of viewport). The item at -700 lies below the view, so the list scrolls down
        // to 220/600. The item at -50 is then above the view, which brings the list back to the
        // top, 1. The item at -200 already fits in the top view, so the position stays 1.
        foreach (var (y, expected) in new[] { (-700f, 220f / 600f), (-50f, 1f), (-200f, 1f) })
        {
            events.SetSelectedGameObject(Item(y));
            Frames(1);
            Assert.Equal(expected, scroll.normalizedPosition.y, 4);
        }
    }

    /// <summary>
    /// Types one character with the caret at the end of the text. It returns the text and caret the
    /// validator wrote back, plus its returned char, which is '\0' when the character is refused.
    /// </summary>
    static (string text, int pos, char accepted) Type(TMP_InputValidator v, string text, char ch)
    {
        int pos = text.Length;
        char accepted = v.Validate(ref text, ref pos, ch);
        return (text, pos, accepted);
    }

    // Digits only; typed digits fill the phone mask, missing separators come back, extra digits stay out.
    [Fact]
    public void ValidatorsTakeDigitsIntoTheirMask()
    {
        var digits = ScriptableObject.CreateInstance<TMP_DigitValidator>();
        Assert.Equal(("127", 3, '7'), Type(digits, "12", '7'));
        Assert.Equal(("12", 2, '\0'), Type(digits, "12", 'a'));
        var phone = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        string text = "";
        // Each digit is typed onto the previous result, and the caret must land at the new end
        // every time.
        foreach (char c in "55512345678") { var t = Type(phone, text, c); Assert.Equal(t.text.Length, t.pos); text = t.text; }
        // Eleven digits go in but the mask holds ten, so the final 8 is left out.
        Assert.Equal("(555) 123-4567", text);
        Assert.Equal('\0', Type(phone, "(55", 'x').accepted);
        // Typing after a complete group restores the missing separator: ") " before the 1 here,
        // "-" before the 4 below.
        Assert.Equal("(555) 1", Type(phone, "(555", '1').text);
        Assert.Equal("(555) 123-4", Type(phone, "(555) 123", '4').text);
    }

    // The button writes both selections, or the error while the placeholder one has none.
    [Fact]
    public void DropdownSampleWritesTheSelection()
    {
        TMP_Dropdown Drop(int value) => Make<TMP_Dropdown>("Drop", d => { d.AddOptions(new List<string> { "a", "b", "c" }); d.value = value; });
        // The placeholder dropdown starts at -1, meaning no selection.
        TMP_Dropdown plain = Drop(1), withHolder = Drop(-1);
        var text = Make<TextMeshProUGUI>("Text");
        var sample = Make<DropdownSample>("Sample", s => Set(s, ("text", text), ("dropdownWithoutPlaceholder", plain), ("dropdownWithPlaceholder", withHolder)));
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
        withHolder.value = 2;
        sample.OnButtonClick();
        // Both values are option indices: 1 from the plain dropdown, 2 from the one with a
        // placeholder.
        Assert.Equal("Selected values:\n1 - 2", text.text);
    }

    /// <summary>
    /// Builds one Item asset per name, hands the array to the inventory's items field, and runs a
    /// frame before returning.
    /// </summary>
    static PlayerInventoryOld Inventory(params string[] names)
    {
        var items = System.Array.ConvertAll(names, n => { var i = ScriptableObject.CreateInstance<Item>(); Set(i, "itemName", n); return i; });
        var inventory = Make<PlayerInventoryOld>("Player", p => Set(p, "items", items));
        Frames(1);
        return inventory;
    }

    // The old inventory adds, finds and removes an Item.
    [Fact]
    public void OldInventoryAddsFindsAndRemovesAnItem()
    {
        var inventory = Inventory("Key", "Candle");
        inventory.AddItem("Key");
        Assert.True(inventory.TryHaveItem("Key", out Item found));
        Assert.Equal("Key", found.getName);
        inventory.RemoveItem("Key");
        Assert.False(inventory.TryHaveItem("Key", out _));
    }

    // A listed item not held is named but not had, an unknown one neither; adding twice holds it once.
    [Fact]
    public void OldInventoryKnowsOnlyItsListedItems()
    {
        var inventory = Inventory("Candle");
        // TryHaveItem returns false for a listed item that is not held, yet still hands out the
        // item named Candle.
        Assert.False(inventory.TryHaveItem("Candle", out Item named) || named.getName != "Candle");
        inventory.AddItem("Ghost");
        // Ghost is not in the list: adding it has no effect and the out value is null.
        Assert.False(inventory.TryHaveItem("Ghost", out Item none) || none != null);
        inventory.AddItem("Candle"); inventory.AddItem("Candle");
        inventory.RemoveItem("Candle");
        // Two adds and one remove leave the item not held, so duplicate adds do not stack.
        Assert.False(inventory.TryHaveItem("Candle", out _));
    }
}
