/*
 * Draws a wheel as a flat disc mesh and moves gondola objects around its rim. Awake, which also
 * runs in the editor, calls _Initialize: it collects each gondola's FerrisGondola component,
 * applies gondolaScale and builds the ring mesh once. SetRotate is then called with a wheel angle.
 * It tilts the ring toward the viewer, spins it by that angle and places each gondola listed in
 * gondolaPositionAngle on the rim. The Ferris component on the same object decides the facing
 * through IsTurned and RevisionTurn.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FerrisView : MonoBehaviour {
	[SerializeField]
	private float ringRadius = 5.0f;
	[SerializeField]
	private int ringParition = 12;
	[SerializeField]
	private exAtlas ringSpriteAtlas;
	[SerializeField]
	private string ringSpriteName;
	[SerializeField]
	private GameObject ringMeshObject;
	[SerializeField]
	private GameObject[] gondolas;
	[SerializeField]
	private Vector2 gondolaScale = new Vector2(0.033f, 0.033f);
	[SerializeField]
	private float[] gondolaPositionAngle;
	[SerializeField]
	private Vector3 gondolaOffset;
	[SerializeField]
	private float gondolaZ = 0.0f;

	private FerrisGondola[] ferrisGondola;

	private Quaternion eyeRotate;
	private Ferris ferris;

	private void _CreateRingMesh() {
		MeshRenderer meshRenderer = (MeshRenderer)ringMeshObject.renderer;
		
		// The mesh is a triangle fan: ringParition rim vertices plus one centre vertex stored
		// last, at index ringParition. With 12 partitions that gives 13 vertices and 36 triangle
		// indices.
		int vertices_num = this.ringParition + 1;
		Vector3[] vertices  = new Vector3[vertices_num];
		Vector2[] uvs       = new Vector2[vertices_num];
		Color32[] colors32s = new Color32[vertices_num];
		
		int idx = this.ringSpriteAtlas.GetIndexByName(this.ringSpriteName);
		exAtlas.Element element = this.ringSpriteAtlas.elements[idx];
		Rect src_coords = element.coords;
		Color32 color = Color.white;
		
		int[] triangles = new int[this.ringParition * 3];
		for (int i = 0; i < this.ringParition; ++i) {
			float angle = ((Mathf.PI * 2) * i) / this.ringParition;
			float x = Mathf.Cos(angle) * this.ringRadius;
			float y = Mathf.Sin(angle) * this.ringRadius;
			
			int ti = i*3;
			triangles[ti]     = this.ringParition;
			triangles[ti + 1] = i;
			// Each triangle is centre, rim i, rim i+1. The modulo closes the fan, so the last
			// slice (i = 11 of 12) joins back to rim vertex 0.
			triangles[ti + 2] = (i + 1)%this.ringParition;
			
			vertices[i] = new Vector3(x, y, 0);
			// UVs map the disc's bounding square onto the atlas element's rect. The rim vertex at
			// angle 0 (x = ringRadius, y = 0) gets u = xMin + width and v = yMin + height/2. The
			// centre vertex below gets the rect's midpoint.
			float u = Mathf.InverseLerp(-this.ringRadius, this.ringRadius, x) * src_coords.width  + src_coords.xMin;
			float v = Mathf.InverseLerp(-this.ringRadius, this.ringRadius, y) * src_coords.height + src_coords.yMin;
			uvs[i] = new Vector2(u, v);
			colors32s[i] = color;
		}
		vertices[this.ringParition] = new Vector3(0, 0, 0);
		uvs[this.ringParition] = new Vector2(src_coords.width*0.5f + src_coords.xMin, src_coords.height*0.5f + src_coords.yMin);
		colors32s[this.ringParition] = color;
		
		Mesh mesh = new Mesh();
		mesh.vertices   = vertices;
		mesh.triangles  = triangles;
		mesh.uv         = uvs;
		mesh.colors32   = colors32s;
		mesh.hideFlags  = HideFlags.DontSave;
		
		MeshFilter meshFilter = this.ringMeshObject.GetComponent<MeshFilter>();
		meshFilter.mesh = mesh;

		this.ringMeshObject.transform.localRotation = eyeRotate;
	}

	public FerrisGondola[] GetGondolas()
	{
		return this.ferrisGondola;
	}

	private void _Initialize() {
		ferris = GetComponent<Ferris>();

		this.ferrisGondola = new FerrisGondola[gondolas.Length];
		for(int i=0;i<gondolas.Length;i++)
		{
			this.ferrisGondola[i] = this.gondolas[i].GetComponent<FerrisGondola>();
			this.ferrisGondola[i].SetSpriteScale(this.gondolaScale);
		}

		this._CreateRingMesh();
	}

	public void SetRotate(float angle) {
		bool isTurned = this.ferris.IsTurned();

		this.eyeRotate = Quaternion.Euler(30.0f, 0, 0)*
			(isTurned ? Quaternion.Euler(0, 45, 0) : Quaternion.Euler(0, -45, 0));
		
		Quaternion ringRotation = this.eyeRotate * Quaternion.AngleAxis(angle, isTurned ? new Vector3(0, 0, -1) : new Vector3(0, 0, 1));
		this.ringMeshObject.transform.localRotation = ringRotation;

		// コレ以降角度の数値じゃづらいので、ラジアンに
		Vector3 myOffset = this.ferris.RevisionTurn(this.gondolaOffset) + this.ringMeshObject.transform.localPosition;
		for (int i = 0; i < this.gondolaPositionAngle.Length; ++i) {
			this.ferrisGondola[i].Angle = (angle + this.gondolaPositionAngle[i]);

			float radian = this.gondolaPositionAngle[i] * Mathf.Deg2Rad;
			
			// Only each gondola's fixed slot angle is used here; the wheel's spin comes from
			// multiplying by ringRotation below. When turned, x is mirrored to match the ring
			// spinning about -Z.
			float x = Mathf.Cos(radian) * (isTurned ? -this.ringRadius : this.ringRadius);
			float y = Mathf.Sin(radian) * this.ringRadius;
			
			Vector3 gondolaPosition = ringRotation*new Vector3(x, y, 0) + myOffset;
			
			// 表示優先度調整
			gondolaPosition.z = gondolaZ;
			this.gondolas[i].transform.localPosition = gondolaPosition;
		}
	}

	private void Awake() {
		this._Initialize();
	}
}
