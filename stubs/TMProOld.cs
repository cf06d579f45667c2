// Stand-in for the game's TextMeshPro (TMProOld), a plain renderer: it lays text out as one quad a
// visible character and keeps the mesh, but draws nothing.
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMProOld {
    public sealed class TMP_FontAsset : UnityEngine.Object { }
    [Flags]
    public enum TMP_VertexDataUpdateFlags { Vertices = 1, Uv0 = 2 }
    public struct TMP_CharacterInfo {
        public char character;
        public bool isVisible;
        public int materialReferenceIndex, vertexIndex;
    }
    public struct TMP_MeshInfo {
        public Vector3[] vertices;
        public Vector2[] uvs0;
    }
    public sealed class TMP_TextInfo {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo = [];
        public TMP_MeshInfo[] meshInfo = [];
    }
    public sealed class TextMeshPro : MonoBehaviour {
        public TMP_FontAsset? font;
        public float fontSize = 36f;
        public bool richText = true;
        public Color color;
        public string text = "";
        public Bounds bounds;
        public TMP_TextInfo textInfo = new();
        /// <summary>
        /// Lays out the text, less its rich-text tags, at a pitch of half the font size. Each visible
        /// character is a quad the font size high, whose corners run bottom-left, top-left,
        /// top-right, bottom-right; the accented capitals Ò, Ù and Ý stand a fifth taller.
        /// </summary>
        public void ForceMeshUpdate() {
            string plain = richText ? Regex.Replace(text, "<[^>]*>", "") : text;
            float pitch = fontSize / 2f;
            List<Vector3> vertices = new();
            List<Vector2> uvs = new();
            textInfo.characterCount = plain.Length;
            textInfo.characterInfo = new TMP_CharacterInfo[plain.Length];
            for (int index = 0; index < plain.Length; index++) {
                char character = plain[index];
                bool visible = !char.IsWhiteSpace(character);
                textInfo.characterInfo[index] = new() { character = character, isVisible = visible, vertexIndex = vertices.Count };
                if (!visible) { continue; }
                float left = index * pitch; float top = character is 'Ò' or 'Ù' or 'Ý' ? fontSize * 1.2f : fontSize;
                vertices.AddRange([new(left, 0f, 0f), new(left, top, 0f), new(left + pitch, top, 0f), new(left + pitch, 0f, 0f)]);
                uvs.AddRange([new(0f, 0f), new(0f, 1f), new(1f, 1f), new(1f, 0f)]);
            }
            textInfo.meshInfo = [new() { vertices = vertices.ToArray(), uvs0 = uvs.ToArray() }];
            bounds = vertices.Count == 0 ? default : new() { min = new(vertices.Min(vertex => vertex.x), vertices.Min(vertex => vertex.y), 0f), max = new(vertices.Max(vertex => vertex.x), vertices.Max(vertex => vertex.y), 0f) };
        }
        /// <summary>
        /// The caller changed the mesh in textInfo in place, and nothing is drawn, so it is kept as it is.
        /// </summary>
        public void UpdateVertexData(TMP_VertexDataUpdateFlags flags) { }
    }
}
