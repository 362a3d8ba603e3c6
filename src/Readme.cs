/*
 * Asset holding an icon, a title, a layout flag and a list of sections, each with a heading, text,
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
        public string heading;

        public string text;

        public string linkText;

        public string url;
    }
}
