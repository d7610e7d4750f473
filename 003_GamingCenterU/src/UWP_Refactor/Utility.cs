/*
 * Static helpers for WPF code: creating a settings folder, turning ARGB hex into brushes, XML
 * round-tripping with XmlSerializer, and walking the visual tree. The three tree walkers go
 * depth-first through VisualTreeHelper and differ in their results. FindVisualChild returns the
 * first match. FindChildren appends to a caller-supplied list. FindVisualChildList builds and
 * returns a new list; SystemView.Reflash uses it to gather images.
 */
using System;
using System.Reflection;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;
using GamingCenterU.Views;

namespace UWP_Refactor
{
    static class Utility
    {

        /// <summary>
        /// Creates a "Settings" folder directly under the user profile if it is not already there.
        /// </summary>
        public static void CheckingDir(Assembly assembly = null)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);


            if (assembly == null)
            {
                assembly = Assembly.GetCallingAssembly();
            }

            var SettingPath = Path.Combine(path, "Settings");
            if (!Directory.Exists(SettingPath))
            {
                Directory.CreateDirectory(SettingPath);
            }


        }


        /// <summary>
        /// Requires eight hex digits in AARRGGBB order after '#' is removed. For example,
        /// "#FF102030" gives a=255, r=16, g=32, b=48. A six-digit RRGGBB string throws at the last
        /// Substring.
        /// </summary>
        public static SolidColorBrush GetSolidColorBrush(string hex)
        {
            hex = hex.Replace("#", string.Empty);
            byte a = (byte)(Convert.ToUInt32(hex.Substring(0, 2), 16));
            byte r = (byte)(Convert.ToUInt32(hex.Substring(2, 2), 16));
            byte g = (byte)(Convert.ToUInt32(hex.Substring(4, 2), 16));
            byte b = (byte)(Convert.ToUInt32(hex.Substring(6, 2), 16));
            SolidColorBrush myBrush = new SolidColorBrush(Color.FromArgb(a, r, g, b));
            return myBrush;
        }

        public static string Serialize<T>(T t)
        {
            // Writes through an XmlWriter over a StringWriter, so the declaration says utf-16
            // whatever encoding the text is later saved in.
            using (var sw = new StringWriter())
            {
                using (var writer = XmlWriter.Create(sw))
                {
                    new XmlSerializer(typeof(T)).Serialize(writer, t);
                    return sw.GetStringBuilder().ToString();
                }
            }
        }

        public static T Deserialize<T>(string s_xml)
        {
            using (var reader = XmlReader.Create(new StringReader(s_xml)))
            {
                // Throws if the XML does not match T's serialized shape.
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// 尋找視覺子元素。        
        /// </summary>
        /// <typeparam name="T">泛型</typeparam>
        /// <param name="depObj">來源DependencyObject</param>
        /// <returns>尋找到的泛型值</returns>
        public static T FindVisualChild<T>(DependencyObject depObj)
            where T : DependencyObject
        {
            var VisualChildrenCount = 0;
            if (depObj != null)
            {
                VisualChildrenCount = VisualTreeHelper.GetChildrenCount(depObj);
                for (var i = 0; i < VisualChildrenCount; i++)
                {
                    var child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                        return (T)(object)child;
                    var childItem = FindVisualChild<T>(child);
                    if (childItem != null)
                        return childItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches T exactly or any subclass of it, and recurses into every child, including
        /// matches, so nested matches are collected too. A null startNode throws.
        /// </summary>
        public static void FindChildren<T>(List<T> results, DependencyObject startNode) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(startNode);
            for (int i = 0; i < count; i++)
            {
                DependencyObject current = VisualTreeHelper.GetChild(startNode, i);
                if ((current.GetType().Equals(typeof(T))) || (current.GetType().GetTypeInfo().IsSubclassOf(typeof(T))))
                {
                    T asType = (T)current;
                    results.Add(asType);
                }
                FindChildren<T>(results, current);
            }

        }
      
        /// <summary>
        /// 尋找視覺子元素清單
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static List<T> FindVisualChildList<T>(DependencyObject obj) where T : DependencyObject
        {
            try
            {
                List<T> objs = new List<T>();
                int childCounts = VisualTreeHelper.GetChildrenCount(obj);
                for (int i = 0; i < childCounts; i++)
                {
                    var child = VisualTreeHelper.GetChild(obj, i);
                    if (child != null && child is T)
                    {
                        objs.Add((T)child);
                        var list = FindVisualChildList<T>(child);
                        if (list != null)
                        {
                            objs.AddRange(list);
                        }
                    }
                    else
                    {
                        var list = FindVisualChildList<T>(child);
                        if (list != null)
                        {
                            objs.AddRange(list);
                        }
                    }
                }
                return objs;
            }
            catch (Exception )
            {

            }
            return null;
        }
    }
}
