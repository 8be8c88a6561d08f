// Stand-in for the Unity engine: Material, a bag of named colours and textures (no shaders, no rendering).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();

		/// <summary>A blank material (Unity makes them from a shader; there are none here). Colour white.</summary>
		public Material() { mColors["_Color"] = Color.white; }

		/// <summary>A copy of source: its name, colours, textures, offset and scale.</summary>
		public Material(Material source)
		{
			name = source.name;
			mColors = new Dictionary<string, Color>(source.mColors);
			mTextures = new Dictionary<string, Texture>(source.mTextures);
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { Texture t; mTextures.TryGetValue("_MainTex", out t); return t; } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);

		/// <summary>The named colour; (0,0,0,0) when never set.</summary>
		public Color GetColor(string propertyName) { Color c; mColors.TryGetValue(propertyName, out c); return c; }
		public void SetColor(string propertyName, Color value) { mColors[propertyName] = value; }
		public void SetTexture(string propertyName, Texture value) { mTextures[propertyName] = value; }
	}
}
