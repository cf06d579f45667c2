using System;using System.Linq;using TMProOld;using UnityEngine;
namespace AccessibilityCore {internal static class FontProvider {internal static readonly Lazy<TMP_FontAsset?> LazyFont=new(()=>Resources.FindObjectsOfTypeAll<TMP_FontAsset>().FirstOrDefault(font=>font.name=="trajan_bold_tmpro")); }}
