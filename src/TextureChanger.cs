using UnityEngine;

/// <summary>
/// This class replaces the terrain's splat layers per level. Levels n and n+5 share a texture set.
/// </summary>
public class TextureChanger : MonoBehaviour {


	public Texture2D[] SnowTex;
	public Texture2D[] SnowTex2;
	public Texture2D[] SnowTex3;
	public Texture2D[] SnowTex4;
	public Texture2D[] SnowTex5;

	public Terrain trn;

	// Use this for initialization
	void Start () {

		// The mapping is not in numeric order: 1/6 use SnowTex4, 2/7 SnowTex, 3/8 SnowTex3, 4/9
		// SnowTex2, 5/10 SnowTex5. Any other levelNo leaves the terrain unchanged.
		if (MainMenu.levelNo == 1 || MainMenu.levelNo == 6) {
			SetSnowEnvironment4 ();
		} else if (MainMenu.levelNo == 2 || MainMenu.levelNo == 7) {
			SetSnowEnvironment ();
		} else if (MainMenu.levelNo == 3 || MainMenu.levelNo == 8) {
			SetSnowEnvironment3 ();
		} else if (MainMenu.levelNo == 4 || MainMenu.levelNo == 9) {
			SetSnowEnvironment2 ();
		} else if (MainMenu.levelNo == 5 || MainMenu.levelNo == 10) {
			SetSnowEnvironment5 ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SetSnowEnvironment(){

		// Layer order follows array order, and the terrain's splatmap weights apply to layers by
		// index.
		SplatPrototype[] splatProto = new SplatPrototype[SnowTex.Length];
		
		//Create SplatPrototype to store our texture
		for (int i=0;i<SnowTex.Length;i++) {

			splatProto[i] = new SplatPrototype();
			splatProto[i].texture = SnowTex[i];
		}
		//Assign the SplatPrototype to our Terrain
		trn.terrainData.splatPrototypes = splatProto;
	}

	void SetSnowEnvironment2(){
		
		SplatPrototype[] splatProto = new SplatPrototype[SnowTex2.Length];
		
		//Create SplatPrototype to store our texture
		for (int i=0;i<SnowTex2.Length;i++) {
			
			splatProto[i] = new SplatPrototype();
			splatProto[i].texture = SnowTex2[i];
		}
			// Index 1 is written, so SnowTex2, SnowTex3 and SnowTex5 need at least two textures
			// each.
			splatProto [1].tileSize = new Vector2 (5, 5);
		//Assign the SplatPrototype to our Terrain
		trn.terrainData.splatPrototypes = splatProto;
	}



	void SetSnowEnvironment3(){
		
		SplatPrototype[] splatProto = new SplatPrototype[SnowTex3.Length];
		
		//Create SplatPrototype to store our texture
		for (int i=0;i<SnowTex3.Length;i++) {
			
			splatProto[i] = new SplatPrototype();
			splatProto[i].texture = SnowTex3[i];
		}
		splatProto [1].tileSize = new Vector2 (5, 5);
		//Assign the SplatPrototype to our Terrain
		trn.terrainData.splatPrototypes = splatProto;
	}

	void SetSnowEnvironment4(){
		
		SplatPrototype[] splatProto = new SplatPrototype[SnowTex4.Length];
		
		//Create SplatPrototype to store our texture
		for (int i=0;i<SnowTex4.Length;i++) {
			
			splatProto[i] = new SplatPrototype();
			

			splatProto[i].texture = SnowTex4[i];
		}
		// Indices 1 and 3 are written, so SnowTex4 needs at least four textures.
		splatProto [1].tileSize = new Vector2 (5, 5);
		splatProto [1].smoothness = 1;
		splatProto [3].smoothness = 1;
		//Assign the SplatPrototype to our Terrain
		trn.terrainData.splatPrototypes = splatProto;
	}



	void SetSnowEnvironment5(){
		
		SplatPrototype[] splatProto = new SplatPrototype[SnowTex5.Length];
		
		//Create SplatPrototype to store our texture
		for (int i=0;i<SnowTex5.Length;i++) {
			
			splatProto[i] = new SplatPrototype();
			splatProto[i].texture = SnowTex5[i];
		}
		splatProto [1].tileSize = new Vector2 (5, 5);
		//Assign the SplatPrototype to our Terrain
		trn.terrainData.splatPrototypes = splatProto;
	}
}
