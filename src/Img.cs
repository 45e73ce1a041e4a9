/*
 * A single memory-game tile that shows one of sixteen textures chosen by ImagId. A click plays the
 * reveal animation and writes the tile's id into the first free Manager slot, ImgActiva1 or
 * ImgActiva2, raising the shared NoImagenesActivas count. Once two tiles are open with different
 * ids, each open tile plays its restore animation and counts itself in NoImagenesDesActivas. When
 * both have flipped back, the counters and slots return to their sentinel values. When Manager
 * sets the static Destruir flag after a match, the open tiles play their destroy animation and
 * report to Manager.Destruidos.
 */
using UnityEngine;

[System.Serializable]
public class Img : MonoBehaviour 
{
	public AnimationClip animcion ;
    public AnimationClip animcionRest ;
    public AnimationClip animcionDest ;
    
    public int ImagId = 0;
    
    public Manager manager;

    public bool Restaturar = false;
    public bool Activada = false;
    [System.NonSerialized]
    public static bool Destruir= false;
    [System.NonSerialized]
    public static int NoImagenesActivas= 0;
    [System.NonSerialized]
    public static int NoImagenesDesActivas= 0;
	
	public Texture img0;
    public Texture img1;
    public Texture img2;
    public Texture img3;
    public Texture img4;
    public Texture img5;
    public Texture img6;
    public Texture img7;
    public Texture img8;
    public Texture img9;
    public Texture img10;
    public Texture img11;
    public Texture img12;
    public Texture img13;
    public Texture img14;
    public Texture img15;
    
    public Transform Panel;
	
	public AudioClip sound;
	
	public virtual void Start ()
	{
		Manager.PartidaIniciada = true;
		transform.parent = GameObject.Find("TodasImag").transform;
	}
    
	public virtual void Update () 
    {
		// The texture is reapplied every frame from ImagId, so a SetImgID call after spawning
		// still changes the picture. Ids outside 0 to 15 leave the current texture in place.
		if (ImagId == 0) renderer.material.mainTexture = img0;
		else if (ImagId == 1) renderer.material.mainTexture = img1;
		else if (ImagId == 2) renderer.material.mainTexture = img2;
		else if (ImagId == 3) renderer.material.mainTexture = img3;
		else if (ImagId == 4) renderer.material.mainTexture = img4;
		else if (ImagId == 5) renderer.material.mainTexture = img5;
		else if (ImagId == 6) renderer.material.mainTexture = img6;
		else if (ImagId == 7) renderer.material.mainTexture = img7;
		else if (ImagId == 8) renderer.material.mainTexture = img8;
		else if (ImagId == 9) renderer.material.mainTexture = img9;
		else if (ImagId == 10) renderer.material.mainTexture = img10;
		else if (ImagId == 11) renderer.material.mainTexture = img11;
		else if (ImagId == 12) renderer.material.mainTexture = img12;
		else if (ImagId == 13) renderer.material.mainTexture = img13;
		else if (ImagId == 14) renderer.material.mainTexture = img14;
		else if (ImagId == 15) renderer.material.mainTexture = img15;
        
        
        if(NoImagenesActivas == 2)
        {
            // Clearing Activada makes each mismatched tile flip back and count itself only once,
            // even though this check runs on every later frame.
            if(Manager.ImgActiva1 != Manager.ImgActiva2 && Activada)
            {
                animation.Play(animcionRest.name);
                NoImagenesDesActivas++;
                Activada=false;

            }

            // Whichever tile updates after both flips resets the shared state. The sentinels 88888
            // and 99999 differ, so two empty slots never compare equal in Manager's match check.
            if(NoImagenesDesActivas==2)
            {
                NoImagenesActivas = 0;

                Manager.ImgActiva1 = 88888;
                Manager.ImgActiva2 = 99999;
                NoImagenesDesActivas = 0;
            }
        }

        if(Destruir) DestruirCubos();
        if(Input.GetKeyUp(KeyCode.Escape)== true )Destroy(this.gameObject);
	}
	
	public virtual void OnMouseUp () 
    {
			// The sound plays on every click, including clicks on open tiles or while both slots
			// are full.
			audio.Play ();
			// An open tile ignores clicks, and a third tile clicked while both slots hold ids is
			// not opened.
			if(!Activada)
			if(Manager.ImgActiva1 == 88888)
			{
				Activada=true;
				animation.Play(animcion.name);
				Manager.ImgActiva1 = ImagId;
                NoImagenesActivas++;

				
			}else if(Manager.ImgActiva2 == 99999)
			{
				Activada=true;
				animation.Play(animcion.name);
				Manager.ImgActiva2 = ImagId;
                NoImagenesActivas++;
				
			}
			
	}
	public virtual void DestruirCubos () 
    {
        // Only open tiles are destroyed. Manager waits for Destruidos to reach 2, one per matched
        // tile, before it clears the match.
        if (Activada)    
		{
			animation.Play(animcionDest.name);
			Manager.Destruidos ++ ;
			NoImagenesActivas = 0;
            NoImagenesDesActivas = 0;
		}
	}
	public virtual void SetImgID (int ID) 
    {
        
        // Manager calls this through SendMessage with the next id from its shuffled list.
        ImagId = ID;
    }
	public virtual void Destruirpref () {
		Destroy (this.gameObject);
	}
	
	public virtual void Main () 
	{
		manager = (Manager)gameObject.GetComponent("Manager");
	}
}
