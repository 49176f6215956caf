/*
 * On Awake, puts the serialized UI font into GlobalValue, builds its dynamic font from the
 * assigned material, then passes that material's texture to a Java class through JNI. The class
 * handle is kept as a global reference in GlobalValue.s_DBitmapClazz. Its static initBitmap
 * receives a flag, the charset string, the native texture ID, the texture size and the font size.
 */
using System;
using UnityEngine;
using LoveDance.Client.Common;

public class GameStart : MonoBehaviour
{
    [SerializeField]
    private UIFont m_UIFont;
    [SerializeField]
    private Material m_FontMaterial;
	// Use this for initialization
    void Awake()
    {
        GlobalValue.s_UIFont = m_UIFont;
        InitFontData();
    }

    void InitFontData()
    {
        GlobalValue.s_UIFont.CreateDynamicFont(m_FontMaterial);
        IntPtr stringClass = AndroidJNI.FindClass("com/ixlefen/font/IxlefenBitmap");
        // A global reference stays valid after this method returns, unlike the local one from
        // FindClass, which is released on the next line.
        GlobalValue.s_DBitmapClazz = AndroidJNI.NewGlobalRef(stringClass);
        AndroidJNI.DeleteLocalRef(stringClass);
        if (GlobalValue.s_DBitmapClazz == IntPtr.Zero)
        {
            Debug.LogError("Init font method failed");
        }
        Texture2D pFontTexture = (Texture2D)m_FontMaterial.mainTexture;

        // The signature must match initBitmap's Java parameters: a boolean, a String, then four
        // ints, in the same order as the jvalue array built below.
        IntPtr initMethod = AndroidJNI.GetStaticMethodID(GlobalValue.s_DBitmapClazz, "initBitmap", "(ZLjava/lang/String;IIII)V");
        jvalue jv_1 = new jvalue();
        jv_1.z = true;

        jvalue jv_2 = new jvalue();
        jv_2.l = AndroidJNI.NewStringUTF(CommonFunc.GetCharsetType());

        jvalue jv_3 = new jvalue();
        jv_3.i = pFontTexture.GetNativeTextureID();

        jvalue jv_4 = new jvalue();
        jv_4.i = pFontTexture.width;

        jvalue jv_5 = new jvalue();
        jv_5.i = pFontTexture.height;

        jvalue jv_6 = new jvalue();
        jv_6.i = GlobalValue.s_UIFont.dynamicFontSize;

        AndroidJNI.CallStaticVoidMethod(GlobalValue.s_DBitmapClazz, initMethod, new jvalue[] { jv_1, jv_2, jv_3, jv_4, jv_5, jv_6 });

        // The Java string made for the charset is a local reference and is released once the
        // static call has returned.
        AndroidJNI.DeleteLocalRef(jv_2.l);
    }
}
