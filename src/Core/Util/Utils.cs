/*
 * Static helpers for loading sprites from Resources, setting button text, lenient string-to-number
 * parsing, scaling sizes to an 800 by 480 reference screen, email checks, a network reachability
 * probe and short money labels. The methods share no state. The parse helpers catch every
 * exception, including the one a null string raises on Trim, and return a fallback value instead.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Net;

namespace Core.Util
{
    public class Utils:MonoBehaviour
    {

        /// <summary>
        /// Loads every Sprite under the given Resources path, such as all slices of a sliced sheet;
        /// a path with no sprites gives an empty array.
        /// </summary>
        public static Sprite[] LoadListSprite(string path)
        {
            Sprite[] lst = Resources.LoadAll<Sprite>(path);
            return lst;
        }

        /// <summary>
        /// Writes only into the Text on the first child. An object with no children is left
        /// unchanged, and a first child without a Text is ignored.
        /// </summary>
        public static void SetText(GameObject obj, string txt)
        {
           
            if(obj.GetComponent<RectTransform>().childCount == 0)
                return;
            GameObject textObj = obj.transform.GetChild(0).gameObject;
            Text txtTtl = textObj.GetComponent<Text>();
            if (null != txtTtl)
            {
                txtTtl.text = txt;
            }
        }

        public static Sprite LoadSprite(string pathName)
        {
            Sprite sp = Resources.Load<Sprite>(pathName);
            return sp;
        }

        /// <summary>
        /// Makes max inclusive, because Unity's integer Range leaves out its upper bound: Random(1,
        /// 6) can return any value from 1 to 6.
        /// </summary>
        public static int Random(int min, int max)
        {
            return UnityEngine.Random.Range(min, max+1);

        }

        /// <summary>
        /// Check if can convert a string to int
        /// </summary>
        /// <returns>True: if can convert, False: if can't convert</returns>
        public static bool IsInt(String num)
        {
            // Trims, then parses with the current culture; null input throws on Trim and so also
            // returns false.
            try
            {
                int result = Int32.Parse(num.Trim());
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Return integer corresponding an input string. If the string has invalid format, the return value is zero.
        /// </summary>
        public static int GetInt(String num)
        {
            // Text that overflows Int32, such as "3000000000", gives 0, as do null and bad
            // formats, so a result of 0 cannot tell an error from a real zero.
            try
            {
                int result = Int32.Parse(num.Trim());
                return result;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Return long value corresponding an input string. If the string has invalid format, the return value is zero.
        /// </summary>
        public static long GetLong(string num)
        {
            try
            {
                long result = long.Parse(num.Trim());
                return result;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Check if can convert a string to float
        /// </summary>
        /// <returns>True: if can convert, False: if can't convert</returns>
        public static bool IsFloat(String f)
        {
            try
            {
                // Parsing follows the device culture, so "1.5" can be rejected where the decimal
                // separator is a comma.
                float result = float.Parse(f.Trim());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Return float corresponding an input string. If the string has invalid format, the return value is zero.
        /// </summary>
        public static float GetFloat(String f)
        {
            try
            {
                float result = float.Parse(f.Trim());
                return result;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Check if can convert a string to double
        /// </summary>
        /// <returns>True: if can convert, False: if can't convert</returns>
        public static bool IsDouble(String d)
        {
            try
            {
                double result = double.Parse(d.Trim());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Return double corresponding an input string. If the string has invalid format, the return value is zero.
        /// </summary>
        public static double GetDouble(String d)
        {
            try
            {
                double result = double.Parse(d.Trim());
                return result;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Make parent to parentObj if the current obj was created by new(not by prefab).
        /// </summary>
        public static void Parent(GameObject objParent, GameObject objChild)
        {
            // Assigning transform.parent keeps the child's world position, rotation and scale and
            // adjusts its local values to match.
            objChild.transform.parent = objParent.transform;
        }


        /// <summary>
        /// Resize font of GUIText according to the screen width.
        /// </summary>
        public static void SetReSizeFont(GUIText guiText)
        {
            float width = Screen.width;
            float height = Screen.height;

            // The font multiplier is the width over 800, halved: a 3200-pixel-wide screen gives 4,
            // then 2, which doubles the font size; the size is cut to a whole number.
            float scaleWidth = width / 800f;

            int fontSize = guiText.fontSize;
            fontSize = (int)(fontSize * (scaleWidth / 2));

            guiText.fontSize = fontSize;
        }

        /// <summary>
        /// Create an object
        /// </summary>
        public static GameObject CreateObjectFromPrefab(GameObject objInPrefab, float posX, float posY)
        {

            // Spawns the copy at z 0 with no rotation and no parent.
            GameObject obj = GameObject.Instantiate(objInPrefab, new Vector3(posX, posY, 0), Quaternion.identity);
            return obj;
        }

        /// <summary>
        /// Adjust width size suitable device resolution
        /// </summary>
        public static float ResizeWidth(float width)
        {
            float currentWidth = Screen.width;
            float scaleWidth = currentWidth / 800f;
            // On a 1600-pixel-wide screen the scale is 2, so a width of 100 becomes 200.
            float newWidth = scaleWidth * width;
            return newWidth;
        }

        /// <summary>
        /// Adjust height size suitable device resolution
        /// </summary>
        public static float ResizeHeight(float height)
        {
            float currentHeight = Screen.height;
            float scaleHeight = currentHeight / 480f;
            // Uses a 480-pixel reference height: on a 960-pixel-tall screen, a height of 50
            // becomes 100.
            float newHeight = scaleHeight * height;
            return newHeight;
        }

        /// <summary>
        /// Get value bool from string
        /// </summary>
        public static bool IsBool(string data)
        {
            try
            {
                // Returns the parsed value itself, so "false" and text that cannot be parsed both
                // give false.
                return  bool.Parse(data.Trim());
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsValidEmail(string email)
        {
            // Accepts a local part made of word and symbol characters in dot-separated runs, then
            // either a domain ending in a 2 to 4 letter suffix or a dotted four-number address.
            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(
          @"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*" + "@" + @"((([\-\w]+\.)+[a-zA-Z]{2,4})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$");
           return rx.Match(email).Success;
        }

        public static bool IsConnection()
        {
            try
            {
                // Any failure to open a web stream to a fixed public site counts as offline; the
                // call blocks until it connects or fails.
                using (var client = new WebClient())
                using (client.OpenRead("http://www.google.com"))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }            
        }

        public static string ConvertMoney(int gold)
        {
            string ret = string.Empty + gold;
            // Values above 10000 and below a million show in thousands, and one million or more
            // show in millions: 25000 gives "25 K" and 1500000 gives "1.5 M", while 10000 and any
            // negative amount stay as plain digits.
            if (gold > 10000 && gold < 1000000)
            {
                float num = gold / 1000f;
                ret = num + " K";
            }
            else if (gold >= 1000000)
            {
                float num = gold / 1000000f;
                ret = num + " M";
            }

            return ret;
        }
    }
}
