/*
 * Treats a color theme as an object graph and works on every Color it holds. It finds these colors
 * by reflection over public instance properties: a Color property is read or written, and a
 * non-null property typed as an interface is walked into. The walk counts each distinct color,
 * replaces one color with another, or counts how often one color occurs, matching colors with
 * ARGBEquals. It also turns color lists into a semicolon-separated string of ARGB integers and
 * back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.Utils;

namespace MailClient.ThemeEditor.Utils
{
    public static class ColorUtils
    {
        #region Nested types

        /// <summary>
        /// Mutable holder, so a color's count can be raised in place while the list is scanned;
        /// results are copied into immutable tuples.
        /// </summary>
        private class Pair<T, U>
        {
            public Pair(T first, U second)
            {
                First = first;
                Second = second;
            }
            public T First { get; set; }
            public U Second { get; set; }
        }
        #endregion
        
        #region Methods

        /// <summary>
        /// Writes each color's ToArgb value, joined with ';'. For example, opaque red and
        /// Color.Empty give "-65536;0", and an empty sequence gives "".
        /// </summary>
        public static string SerializeColors(IEnumerable<Color> colors)
        {
            StringBuilder colorsSerialized = new StringBuilder();
            foreach (Color color in colors)
            {
                if (colorsSerialized.Length > 0)
                {
                    colorsSerialized.Append(';');
                }

                int colorARgb = color.ToArgb();
                colorsSerialized.Append(colorARgb);
            }
            return colorsSerialized.ToString();
        }

        public static List<Color> DeserializeColors(string serialized)
        {
            List<Color> deserializedColors = new List<Color>();
            // Pieces that do not parse as Int32 are skipped, so "" gives an empty list and
            // "-65536;x;0" gives two colors.
            string[] colorStrings = serialized.Split(';');
            foreach(string colorString in colorStrings)
            {
                int arGb;
                if (Int32.TryParse(colorString, out arGb))
                {
                    // An ARGB of 0 is read back as Color.Empty rather than transparent black, so
                    // Color.Empty, written as 0, survives a round trip.
                    if (arGb == 0)
                    {
                        deserializedColors.Add(Color.Empty);
                    }
                    else
                    {
                        deserializedColors.Add(Color.FromArgb(arGb));
                    }
                }
            }
            return deserializedColors;
        }   

        public static List<Tuple<Color, int>> GetColorsCountInTheme(IColorTheme theme)
        {
            List<Pair<Color, int>> namesAndCountList = new List<Pair<Color, int>>();
            EnumProperties(theme, namesAndCountList);
            // Sorted by count, highest first; OrderByDescending is stable, so colors with equal
            // counts keep the order in which the walk first met them.
            return namesAndCountList.Select(p => new Tuple<Color, int>(p.First, p.Second)).OrderByDescending(t => t.Item2).ToList();
        }

        /// <summary>
        /// Each Color property either raises the count of an existing entry matched with ARGBEquals
        /// or adds a new entry with count 1; this is a linear search, so the cost grows with
        /// distinct colors times properties.
        /// </summary>
        private static void EnumProperties(object parentObject, List<Pair<Color, int>> list)
        {
            Type parentType = parentObject.GetType();
            Type targetType = typeof(Color);   
            foreach (var child in parentType.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                if(child.PropertyType == targetType)
                {
                    Color? value = (Color?)child.GetValue(parentObject);
                    Pair<Color, int> pair = list.FirstOrDefault(p => p.First.ARGBEquals(value.Value));
                    if (pair != null)
                    {
                        pair.Second++;
                    }
                    else
                    {
                        list.Add(new Pair<Color, int>(value.Value, 1));
                    }
                }
                else if (child.PropertyType.IsInterface)
                {
                    object childObj = child.GetValue(parentObject);
                    if (childObj != null)
                    {
                        EnumProperties(childObj, list);
                    }
                }
            }
        }

        public static void ReplaceAllColors(SerializableColorTheme theme, Color original, Color newColor)
        {
            ReplaceColorProperties(theme, original, newColor);
        }

        /// <summary>
        /// Writes newColor into every matching Color property at any depth of the walk.
        /// </summary>
        private static void ReplaceColorProperties(object parentObject, Color original, Color newColor)
        {
            Type parentType = parentObject.GetType();
            Type targetType = typeof(Color);

            foreach (var child in parentType.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                if (child.PropertyType == targetType)
                {
                    Color? value = (Color?) child.GetValue(parentObject);
                    if (value.ARGBEquals(original))
                    {
                        child.SetValue(parentObject, newColor);
                    }
                }
                else if (child.PropertyType.IsInterface)
                {
                    object childObj = child.GetValue(parentObject);
                    if (childObj != null)
                    {
                        ReplaceColorProperties(childObj, original, newColor);
                    }
                }
            }
        }

        /// <summary>
        /// Returns how many Color properties in the whole theme match the color, with nested
        /// interface objects included.
        /// </summary>
        public static int GetColorCount(SerializableColorTheme theme, Color color)
        {
            return ReplaceColorProperties(theme, color);
        }

        /// <summary>
        /// Despite its name, this overload changes nothing; it returns the number of matching Color
        /// properties, adding the counts from nested objects.
        /// </summary>
        private static int ReplaceColorProperties(object parentObject, Color color)
        {
            Type parentType = parentObject.GetType();
            Type targetType = typeof(Color);

            int cnt = 0;
            foreach (var child in parentType.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                if (child.PropertyType == targetType)
                {
                    Color? value = (Color?)child.GetValue(parentObject);
                    if (value.ARGBEquals(color))
                    {
                        cnt++;
                    }
                }
                else if (child.PropertyType.IsInterface)
                {
                    object childObj = child.GetValue(parentObject);
                    if (childObj != null)
                    {
                        cnt += ReplaceColorProperties(childObj, color);
                    }
                }
            }
            return cnt;
        }
        #endregion
    }
}
