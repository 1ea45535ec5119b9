// A plain stand-in for the Unity editor's API, not the editor: menu commands, assets kept in memory
// by path, and the selection.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MenuItem : Attribute
    {
        public string menuItem;

        public MenuItem(string itemName)
        {
            menuItem = itemName;
        }
    }

    public static class AssetDatabase
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void CreateAsset(Object asset, string path)
        {
            assets[path] = asset;
        }

        // Assets live only in memory here, so there is nothing to write.
        public static void SaveAssets()
        {
        }

        public static T LoadAssetAtPath<T>(string assetPath) where T : Object
        {
            return assets.GetValueOrDefault(assetPath) as T;
        }
    }

    public static class EditorUtility
    {
        // There is no Project window to focus.
        public static void FocusProjectWindow()
        {
        }
    }

    public static class Selection
    {
        public static Object activeObject { get; set; }
    }
}
