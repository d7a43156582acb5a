/*
 * Tints a grass piece's tiles red while it touches other Grass-layer colliders, and restores its
 * saved color once the last contact ends. A counter tracks overlapping contacts, and only pieces
 * marked as moving react.
 */
using UnityEngine;

public class GrassCollider2D : MonoBehaviour {

	public tk2dSprite[] singleTiles=null;
	public tk2dTiledSprite[] tiledTiles=null;
	public int collisionCounter=0;
	public bool isMoving=true;
	public bool inCollision=false;
	public bool isremovable=false;

	// A removable piece keeps the tiles' plain tint, white, as its saved color.
	private Color myGreen = Color.white; 
	
	// Use this for initialization
	void Start () {
		// Non-removable pieces save the first single tile's color, so they need at least one entry
		// in singleTiles.
		if (!isremovable) {
						myGreen = singleTiles [0].color;			
				}
	}
	
	void OnCollisionEnter2D(Collision2D col) {
		if (isMoving && col.gameObject.layer == LayerMask.NameToLayer ("Grass")) {
						Debug.Log (gameObject.transform.parent.transform.parent.name + " <__OnCollisionEntered with__>  " + col.gameObject.transform.parent.transform.parent.name);	
						collisionCounter++;
			foreach(tk2dSprite colTile in singleTiles)		
			{
				Debug.Log("Changing Color");
				colTile.color=Color.red;
			}

			foreach(tk2dTiledSprite colTile in tiledTiles)		
			{
				colTile.color=Color.red;
			}

			inCollision=true;
				}
		
	}
	
	void OnCollisionExit2D(Collision2D col) {
		
		if (isMoving && col.gameObject.layer == LayerMask.NameToLayer("Grass")) {
			collisionCounter--;
			// For example, two entries raise the counter to 2, and one exit leaves 1 with the
			// tiles still red. The second exit reaches 0 and restores myGreen.
			if(collisionCounter==0){
			foreach(tk2dSprite colTile in singleTiles)		
			{
				colTile.color=myGreen;
			}

			foreach(tk2dTiledSprite colTile in tiledTiles)		
			{
				colTile.color=myGreen;
			}

			inCollision=false;
			}
		}
	}
	

	
}
