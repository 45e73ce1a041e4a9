/*
 * This is the game controller. It picks the board size from the level, shuffles a paired list of
 * ids and spawns one tile per id in a centred grid. It watches the two shared selection slots for
 * a match and runs the elapsed-time banner. On a full board or on Escape, it advances the level
 * and spawns a new banner and background. Most of its state is static so that tile, button and
 * level scripts can read and set it without references.
 */
using UnityEngine;

[System.Serializable]
public class Manager : MonoBehaviour 
{
	
	[System.NonSerialized]
	public static int ImaX ;
	
	[System.NonSerialized]
	public static int ImaY ;
	
	public PanelFondo panelFondo;
	
	[System.NonSerialized]
	public static float ImaPocionx;
	
	[System.NonSerialized]
	public static float ImaPociony;
	
	[System.NonSerialized]
	public static int ImgActiva1= 88888;
	
	[System.NonSerialized]
	public static int ImgActiva2= 99999;
	
	[System.NonSerialized]
	public static bool ganar= false;
	
	[System.NonSerialized]
	public static bool PartidaIniciada= false;
	
	public Img img;
	public Nivel nivel;
	
	[System.NonSerialized]
	public static int Destruidos = 0;
	public TodasImg todasImg;
	
    public Transform ImagCub;
    public Transform Fondo; 
    public Transform Banner; 
    public int ImgID = 0;
    public UnityScript.Lang.Array arr = new UnityScript.Lang.Array();
    public UnityScript.Lang.Array arr2 = new UnityScript.Lang.Array();
    [System.NonSerialized]
    public static bool crearCubos = false;
    public int NodeIDS = 0;
    [System.NonSerialized]
    public static bool iniciarT = false;
    
    [System.NonSerialized]
	public static bool ReiniciarT= false;
	[System.NonSerialized]
	public static bool PausarT= false;	
	
	public GameObject TimeBanner;
	
	[System.NonSerialized]
	public static int Timepo =0;
	[System.NonSerialized]
	public static int Minut = 0;
	[System.NonSerialized]
	public static double PusarTimepo = 0;
	[System.NonSerialized]
	public static double ReiniciarTimepo = 0;
	[System.NonSerialized]
	public static int TimepoContinuo = 0;
	
	public bool IniciarTiempo = false;
	
	[System.NonSerialized]
	public static bool PanelPrincipal = false;
	
	[System.NonSerialized]
	public static int revelados= 0;
	
	public AudioClip sound;
	public AudioClip soundWin;
	
    public virtual void Start () {
        Screen.SetResolution(720, 1280, true);
		
	}
	
	public virtual void Update () 
    {
		
		// Later checks override earlier ones. Levels 1 to 3 give a 4x3 board, 4 to 6 give 4x4, 7
		// to 9 give 6x5, 10 to 12 give 6x6, and 13 and up give 7x6.
		if(Nivel.nivel>0){ImaX = 4; ImaY = 3;}
		if(Nivel.nivel>3){ImaX = 4; ImaY = 4;}
		if(Nivel.nivel>6){ImaX = 6; ImaY = 5;}
		if(Nivel.nivel>9){ImaX = 6; ImaY = 6;}
		if(Nivel.nivel>12){ImaX = 7; ImaY = 6;}
		
		
        // siguiente sets this flag, and calcularImgID clears it, so a board is built once per
        // request. CrearCubos shifts ids off arr, and Clear drops any ids left over.
        if (crearCubos)    
		{
			PanelPrincipal = false;
			ResetTime();
            IniciarTiempo = true;
            
			calcularImgID();
			CrearCubos();
			arr.Clear ();
			
			
		}
        
        
        
		// This stays true on every frame until both matched tiles have played their destroy
		// animation and brought Destruidos to 2. Only then do the slots go back to their
		// sentinels.
		if(ImgActiva1 == ImgActiva2)
		{
			audio.clip=sound;
			audio.Play();
			Img.Destruir = true;
			ganar= true;
			revelados++;
			
			if(Destruidos == 2)
			{
				
                ImgActiva1 = 88888;
				ImgActiva2 = 99999;
				ganar = false;
				Img.Destruir = false;
				Destruidos = 0;
				
					
			}
				
		}
		
		((TextMesh)TimeBanner.gameObject.GetComponent(typeof(TextMesh))).text=	("0" + ":" + Minut + ":"+ CalcularTiempo());
		
		// CalcularTiempo has already updated Timepo on the banner line above. After 60 seconds the
		// minute counter advances, wraps to 0 past 59, and the second counter restarts.
		if(Timepo > 59) 
		{
			
			Minut++;
			if(Minut>59) Minut=0;
			
			ResetTime();
		}
		
		NivelSuperado();
		
		// Escape during a game runs the same teardown as a completed level, including advancing
		// the level. It also clears the tile counters.
		if(Input.GetKeyUp(KeyCode.Escape)== true && PartidaIniciada)
		{
			ResetTime();
			IniciarTiempo = false;
			TodasImg.reajustar = false;
			PanelFondo.destruir = false;
			Instantiate(Banner);
			Instantiate(Fondo);
			Nivel.nivel ++;
			Nivel.nivelMaximo++;
			revelados = 0 ;
			PartidaIniciada=false;
			ImgActiva1 = 88888;
			ImgActiva2 = 99999;
			Img.NoImagenesActivas = 0;
			Img.NoImagenesDesActivas = 0;
		}
    }
	
	public virtual void CrearCubos () {
		// Columns sit 1.35 apart around x 0. For ImaX 4, tiles land at x -2.025, -0.675, 0.675 and
		// 2.025.
		ImaPocionx = ImaX-1;
		ImaPocionx *= 0.675f;
		ImaPociony = 3.8f;
		
		// Rows sit 2.3 apart around y 0. For ImaY 3, the rows fall at 2.3, 0 and -2.3.
		ImaPociony = ImaY-1;
		ImaPociony *= 1.15f;
		
		  for(int i =0;i<ImaY ; i++)
	      { 
	        for(int j =0;j<ImaX ; j++)
	         {
				Transform Clone = (Transform)Instantiate(ImagCub,new Vector3(-ImaPocionx,ImaPociony,0), ImagCub.rotation);
	            // Shift takes the front id, so tiles receive the shuffled ids in row order.
	            Clone.SendMessage("SetImgID",arr.Shift());
				ImaPocionx -= 1.35f;
				ImgID ++;
				
	         }
	         // The x position is reset to the left edge before the next row moves down.
	         ImaPocionx = ImaX-1;
		   	 ImaPocionx *= 0.675f;
			 ImaPociony -= 2.3f;
	      }
	
	 
	}
	public virtual void calcularImgID () 
    {
		
		
		   // Each id goes in twice so every picture has a pair; an odd ImaX*ImaY would leave one
		   // tile with no id. Ids wrap at Img's sixteen pictures, so a big board repeats a pair.
		   NodeIDS = ImaX*ImaY/2;
		  for(int i =0;i<NodeIDS ; i++)
	      {
			 arr.push(i%16);
			
			 
	      }
		  for(int i =0;i<NodeIDS ; i++)
	      {
			 arr.push(i%16);
			
			 
	      }
		  RandomizeArray(arr);
		  TodasImg.reajustar = true;
		   crearCubos=false;
		
	}
    
	public virtual void RandomizeArray (UnityScript.Lang.Array arr) 
    {
		  // This is a Fisher-Yates shuffle from the back. Each position swaps with a random index
		  // at or below it.
		  for(int i = arr.length-1;  i>0; i--)
			  {
			    // Random.Range with ints excludes its max, so i+1 lets an element stay in place.
			    int j = Random.Range(0,i+1);
			    object temp = arr[i];
		        arr[i] = arr[j];
			    arr[j] = temp;
			   
			  }
	}
	public virtual int CalcularTiempo ()
	{
		
         if(IniciarTiempo ==true)
			  {
				
                // The result is whole seconds since the last ResetTime. When the timer is off,
                // CalcularTiempo returns 0 and Timepo is left unchanged.
                Timepo = (int)(Time.time-TimepoContinuo);

                return Timepo;
			  }else return 0;
	}
	public virtual void ResetTime () {
		TimepoContinuo = (int)Time.time;
		Timepo=0;
	}
	
	public virtual void NivelSuperado () {
		
		int totalimagenes = ImaX*ImaY;
		
		// PanelPrincipal makes the win run once per board. It is set here and cleared only when
		// crearCubos builds the next board.
		if(PanelPrincipal== false && totalimagenes == revelados)
			{
				audio.clip=soundWin;
				audio.Play();
				
				// GetInt returns 0 for a missing key, so a first win stores 1 for both values.
				int NivelGuardado = PlayerPrefs.GetInt("nivel");
				int NivelMaximo = PlayerPrefs.GetInt("nivelMaximo");
				
				NivelMaximo++;
				NivelGuardado++;
				
				PlayerPrefs.SetInt("nivel",NivelGuardado);
				PlayerPrefs.SetInt("nivelMaximo",NivelMaximo);
				
				Nivel.nivel ++;
				Nivel.nivelMaximo++;
				
				TodasImg.reajustar = false;
				PanelFondo.destruir = false;
				Instantiate(Banner);
				Instantiate(Fondo);
				revelados = 0 ;
				
				PanelPrincipal= true;
			}
		
	}
	
	public virtual void Main () 
	{
		panelFondo = (PanelFondo)gameObject.GetComponent("PanelFondo");
		img = (Img)gameObject.GetComponent("Img");
		nivel = (Nivel)gameObject.GetComponent("Nivel");
		todasImg = (TodasImg)gameObject.GetComponent("TodasImg");
	}
}
