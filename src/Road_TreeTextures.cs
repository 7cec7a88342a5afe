using UnityEngine;

public class Road_TreeTextures : MonoBehaviour {

	public Texture desertRoad,iceRoad;						//Desert and ice road textures are save in public so change in ros according to levels ..
	public Texture grassyTree,iceTree,DesertTree;			//Desert , ice , and grassy trees are save in public to get particualr tree material according to particular levels...
	public GameObject[] roads;								//all levels road available to get all objects ...
	public Material tree;									//Tree material Veariable of tree material to get save trees material for wach level..
	// Use this for initialization
	void Start () {
        changeTreeTextures();									//call tree textures change function ...
        change();												//call road change texture function ..
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void change()												//change texture for road and change color of road ...
	{
		// Levels 2 and 7 are the ice levels. Every other level number, including ones above the
		// known range, gets the desert road.
		if (MainMenu.levelNo == 2 || MainMenu.levelNo == 7) {
			for (int i = 0; i < roads.Length; i++) {
				// Renderer.material gives each road its own material instance, so these changes
				// stay on the road objects.
				roads[i].GetComponent<Renderer> ().material.mainTexture = iceRoad;
				roads[i].GetComponent<Renderer> ().material.color = Color.gray;
			}
		}
		else{
			for (int i = 0; i < roads.Length; i++) {
				roads[i].GetComponent<Renderer> ().material.mainTexture = desertRoad;
				roads[i].GetComponent<Renderer> ().material.color = Color.white;
			}
		}
	}
	void changeTreeTextures()
	{
		// This sets the texture on the shared tree material, so every renderer using it changes
		// together. In the editor the change is kept on the asset after play.
		if (MainMenu.levelNo == 2 || MainMenu.levelNo == 7)
		{
			tree.mainTexture = iceTree;
		}
		else if (MainMenu.levelNo == 1 || MainMenu.levelNo == 6 || MainMenu.levelNo == 4 || MainMenu.levelNo == 9)
		{
			tree.mainTexture = grassyTree;
		}
		else
		{
			tree.mainTexture = DesertTree;
		}
	}

}
