/*
 * Asset data: an icon, a title, a loadedLayout flag, and sections that each hold a heading, text,
 * link text and URL.
 */
using System;
using UnityEngine;

public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public Readme.Section[] sections;
    public bool loadedLayout;

    [Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
}
