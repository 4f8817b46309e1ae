/*
 * Adds letter spacing to a Text by shifting each character's six vertices sideways in the UI mesh.
 * ModifyMesh pulls the triangle stream, ModifyVertices moves it line by line, and then the stream
 * is rebuilt. Changing spacing marks the vertices dirty so this runs again.
 */
namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Effects/Letter Spacing", 14)]
	public class LetterSpacing : BaseMeshEffect
	{
		[SerializeField] private float m_spacing;

		protected LetterSpacing()
		{ }

		public float spacing   { get { return m_spacing; } set { if (m_spacing == value) return; m_spacing = value; if (graphic != null) graphic.SetVerticesDirty (); } }

		public void ModifyVertices(System.Collections.Generic.List<UIVertex> verts)
		{
			if (!IsActive())
				return;
			
			var text = GetComponent<Text>();
			if (text == null) {
				Debug.LogWarning("LetterSpacing: Missing Text component");
				return;
			}
			string[] strs = text.text.Split('\n');

			Vector3 currentVertPos = new Vector3();
			// spacing is in hundredths of the font size: spacing 10 at size 40 gives 4 units per
			// character.
			var space = spacing*text.fontSize/100;
			float total_width = 0;
			int j = 0;
			// total_width here is the alignment factor 0, 0.5 or 1, used to pull each line back
			// toward its anchor.
			switch(text.alignment){
			case TextAnchor.UpperLeft:
			case TextAnchor.MiddleLeft:
			case TextAnchor.LowerLeft:
				total_width = 0;
				break;
			case TextAnchor.UpperCenter:
			case TextAnchor.MiddleCenter:
			case TextAnchor.LowerCenter:
				total_width = 0.5f;
				break;
			case TextAnchor.UpperRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.LowerRight:
				total_width = 1;
				break;
			default:
				break;
			}

			for (int i = 0; i < strs.Length; i++)
			{
				string s = strs[i];
				float width_space = (s.Length-1) * space * total_width;
				for (int ii = 0; ii < s.Length; ii++)
				{
					// Each character owns six consecutive vertices; j also skips one group after
					// each line, for the line-break character.
					int idx_v1 = j*6;
					int idx_v2 = j*6+1;
					int idx_v3 = j*6+2;
					int idx_bl = j*6+3;
					int idx_tl = j*6+4;
					int idx_br = j*6+5;
					// Stops early once the stream is shorter than the characters counted so far.
					if (idx_bl > verts.Count-1)
					{
						return;
					}
					UIVertex v1 = verts[idx_v1];
					UIVertex v2 = verts[idx_v2];
					UIVertex v3 = verts[idx_v3];
					UIVertex bottomLeft = verts[idx_bl];
					UIVertex topLeft = verts[idx_tl];
					UIVertex bottomRight = verts[idx_br];
					// Character ii moves by space*ii minus width_space, so five centered
					// characters with space 2 move by -4, -2, 0, 2 and 4.
					currentVertPos = Vector3.right * (space * ii - width_space);
					v1.position += currentVertPos;
					v2.position += currentVertPos;
					v3.position += currentVertPos;
					bottomLeft.position += currentVertPos;
					topLeft.position += currentVertPos;
					bottomRight.position += currentVertPos;
					verts[idx_v1] = v1;
					verts[idx_v2] = v2;
					verts[idx_v3] = v3;
					verts[idx_bl] = bottomLeft;
					verts[idx_tl] = topLeft;
					verts[idx_br] = bottomRight;
					++j;
				}++j;
			}
		}

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive())
				return;
			
			var verts = new System.Collections.Generic.List<UIVertex>();
			vh.GetUIVertexStream(verts);

			ModifyVertices(verts);

			vh.Clear();
			vh.AddUIVertexTriangleStream(verts);
		}
	}
}
