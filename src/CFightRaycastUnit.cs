/*
 * Plain record grouping an object, its renderer, shader and colour, which defaults to white.
 */
using UnityEngine;

public class CFightRaycastUnit {
	public GameObject obj; //-对象；
    public Renderer renderer;
    public Shader shader;
    public Color color = Color.white;
    
};
