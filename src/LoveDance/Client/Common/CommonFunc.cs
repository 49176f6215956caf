using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LoveDance.Client.Network.Gene;

namespace LoveDance.Client.Common
{
    /// <summary>
    /// Helpers shared by the whole client.
    /// </summary>
    public static class CommonFunc
    {
        private static readonly DateTime s_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The charset of files and texts the client writes (its account file, chat byte counts).
        /// </summary>
        public static Encoding GetCharsetEncoding()
        {
            return Encoding.UTF8;
        }

        public static string GetCharsetType()
        {
            return GetCharsetEncoding().WebName;
        }

        /// <summary>
        /// The bytes of each character of the text, in order.
        /// </summary>
        public static List<byte[]> GetString2Bytes(string text, Encoding encoding)
        {
            List<byte[]> list = new List<byte[]>();
            if (!string.IsNullOrEmpty(text))
            {
                for (int i = 0; i < text.Length; ++i)
                {
                    int len = char.IsHighSurrogate(text[i]) && i + 1 < text.Length ? 2 : 1;
                    list.Add(encoding.GetBytes(text.Substring(i, len)));
                    i += len - 1;
                }
            }
            return list;
        }

        public static bool HasChinese(string text)
        {
            if (text != null)
            {
                foreach (char c in text)
                {
                    if (c >= 0x4E00 && c <= 0x9FA5)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when every character is a latin letter or a digit (and there is at least one).
        /// </summary>
        public static bool IsAlphabetOrNumStr(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            foreach (char c in text)
            {
                bool ok = (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9');
                if (!ok)
                {
                    return false;
                }
            }
            return true;
        }

        // server times are seconds since 1970 (UTC), shown in local time
        public static DateTime GetDateTimeByInt32From1970(int seconds)
        {
            return s_Epoch.AddSeconds(seconds).ToLocalTime();
        }

        public static DateTime GetDateTimeByUnsignedInt32From1970(uint seconds)
        {
            return s_Epoch.AddSeconds(seconds).ToLocalTime();
        }

        public static DateTime GetDateTimeByInt64From1970(long seconds)
        {
            return s_Epoch.AddSeconds(seconds).ToLocalTime();
        }

        /// <summary>
        /// The tips key of the money's name.
        /// </summary>
        public static string GetMoneyName(Money_Type moneyType)
        {
            return "Money_" + moneyType.ToString();
        }

        /// <summary>
        /// Channels on a 0-255 scale, each with its offset added, as a color.
        /// </summary>
        public static Color GetColorHelp(float r, float g, float b, int rOffset, int gOffset, int bOffset)
        {
            return new Color(Mathf.Clamp01((r + rOffset) / 255f), Mathf.Clamp01((g + gOffset) / 255f), Mathf.Clamp01((b + bOffset) / 255f));
        }

        /// <summary>
        /// The direction from one point to another, counterclockwise from the x axis, in 0-360
        /// degrees (or radians in 0-2pi).
        /// </summary>
        public static float CalcAngle(Vector2 from, Vector2 to, bool bRadian)
        {
            float angle = (float)Math.Atan2(to.y - from.y, to.x - from.x);
            if (angle < 0f)
            {
                angle += 2f * Mathf.PI;
            }
            return bRadian ? angle : angle * Mathf.Rad2Deg;
        }

        /// <summary>
        /// The bonus level of a run of perfect beats: 5 gives Lv1, 10 Lv2, 30 Lv3, 50 Lv4, 80 Lv5.
        /// </summary>
        public static ContinuousBeatBonus CalcuPerfectBonus(int perfectCount)
        {
            if (perfectCount >= 80)
            {
                return ContinuousBeatBonus.Lv5;
            }
            if (perfectCount >= 50)
            {
                return ContinuousBeatBonus.Lv4;
            }
            if (perfectCount >= 30)
            {
                return ContinuousBeatBonus.Lv3;
            }
            if (perfectCount >= 10)
            {
                return ContinuousBeatBonus.Lv2;
            }
            if (perfectCount >= 5)
            {
                return ContinuousBeatBonus.Lv1;
            }
            return ContinuousBeatBonus.None;
        }

        /// <summary>
        /// Slots that may be left empty when taking clothes off; the body's own parts may not.
        /// </summary>
        public static bool InUnequipType(ItemCloth_Type clothType)
        {
            switch (clothType)
            {
                case ItemCloth_Type.ItemCloth_Type_Cap:
                case ItemCloth_Type.ItemCloth_Type_Gloves:
                case ItemCloth_Type.ItemCloth_Type_Wing:
                case ItemCloth_Type.ItemCloth_Type_LeftHand:
                case ItemCloth_Type.ItemCloth_Type_RightHand:
                case ItemCloth_Type.ItemCloth_Type_Shoulders:
                case ItemCloth_Type.ItemCloth_Type_Hip:
                case ItemCloth_Type.ItemCloth_Type_Suit:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsExpGene(ushort geneId)
        {
            return geneId == (ushort)GeneType.GENE_EXPERIENCE;
        }

        public static bool IsSpecialGene(ushort geneId)
        {
            return geneId == (ushort)GeneType.GENE_SPECIALCLOTH;
        }

        /// <summary>
        /// Puts the object (and with bChildren its whole hierarchy) on the layer. With a srcLayer
        /// other than NONE only the objects now on srcLayer move.
        /// </summary>
        public static void SetLayer(this GameObject go, GameLayer layer, bool bChildren = false, GameLayer srcLayer = GameLayer.NONE)
        {
            if (go == null)
            {
                return;
            }
            if (srcLayer == GameLayer.NONE || go.layer == (int)srcLayer)
            {
                go.layer = (int)layer;
            }
            if (bChildren)
            {
                Transform trans = go.transform;
                for (int i = 0; i < trans.childCount; ++i)
                {
                    SetLayer(trans.GetChild(i).gameObject, layer, true, srcLayer);
                }
            }
        }

        /// <summary>
        /// The scale that shows a texture at its pixel size under the UI root.
        /// </summary>
        public static Vector3 GetTextureScale(Texture tex)
        {
            if (tex == null)
            {
                return Vector3.one;
            }
            return new Vector3(tex.width, tex.height, 1f);
        }

        /// <summary>
        /// The scale of the hierarchy's root, for effects that must match the UI root's scale.
        /// </summary>
        public static Vector3 GetRootScale(GameObject go)
        {
            if (go == null)
            {
                return Vector3.one;
            }
            return go.transform.root.localScale;
        }

        /// <summary>
        /// The width (x size) of the filter's mesh in local units, 0 without a mesh.
        /// </summary>
        public static float GetMeshFilterWidth(MeshFilter filter)
        {
            if (filter == null || filter.sharedMesh == null)
            {
                return 0f;
            }
            return filter.sharedMesh.bounds.size.x;
        }
    }
}
