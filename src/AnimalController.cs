/*
 * Builds a four-legged creature from interchangeable parts and then animates it. startFabric
 * creates body, legs, head and tail from the serialized arrays. The body comes first because
 * criarCorpo places the pivot objects that the other parts are parented to. The troca methods each
 * swap one part for the next array entry. Once activate sets actv, FixedUpdate makes a random walk
 * and turn choice each second, moves Bixo and swings diagonal leg pivots back and forth.
 * CreateAnimal clones Bixo and hands the clone to FaunaController, which activates it.
 */
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class AnimalController : MonoBehaviour
{
   
   public Legs[] patas;
   public Body[] corpos;
   public Head[] cabecas;
   public Tail[] rabos;

   public GameObject spawnCorpo;
   public GameObject spawn1;
   public GameObject spawn2;
   public GameObject spawn3;
   public GameObject spawn4;
   public GameObject spawnCabeca;
   public GameObject spawnRabo;

   public bool walking;
   /// <summary>
   /// Turn direction in degrees per fixed step about Y: -1, 0 or 1.
   /// </summary>
   public int rotating;

   /// <summary>
   /// Gate for the random walk and turn choices; set only by activate.
   /// </summary>
   public bool actv;

   private GameObject corpo;
   private GameObject pata1, pata2, pata3, pata4;
   private GameObject cabeca;
   private GameObject rabo;

   /// <summary>
   /// Leg swing phase, either "cima" or "baixo"; decides which way each leg pivot turns.
   /// </summary>
   private string dir;

   public GameObject Bixo;

   /// <summary>
   /// Current index into each part array. startFabric sets them all to 1, so each array needs at
   /// least two entries. The troca methods wrap them back to 0.
   /// </summary>
   private int iCorpo, iPata, iCabeca, iRabo;

   public float Movespeed;
   private float timer;

   public GameObject controller;
   void Awake()
   {
       actv = false;
       walking = false;
       rotating = 0;
   }

   // Start is called before the first frame update
   void Start()
    {
        dir = "cima";
        // The first random choice comes 5 seconds after start; later ones come every second.
        timer = 5.0f;
    }
    public void startFabric()
    {
        iCorpo = 1;
        iPata = 1;
        iCabeca = 1;
        iRabo = 1;
       criarCorpo();
       criarPata();
       criarCabeca();
       criarRabo();
    }
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime gives the fixed step, so the timer counts seconds.
        timer -= Time.deltaTime;
        if (timer < 0.0f && actv)
        {
            timer = 1.0f;
            // A walking creature stops with 30% chance per choice; a still one starts with 20%.
            if(walking)
            {
                if(Random.Range(0.0f, 1.0f) > 0.7f)
                {
                    walking = false;
                }
            }
            else
            {
                if(Random.Range(0.0f, 1.0f) > 0.8f)
                {
                    walking = true;
                }
            }

            if(rotating != 0)
            {
                if(Random.Range(0.0f, 1.0f) > 0.5f)
                {
                    rotating = 0;
                }
            }
            else
            {
                // One draw picks the new turn: above 0.75 (25%) turns +1, 0.5 to 0.75 (25%) turns
                // -1, otherwise (50%) it keeps going straight.
                float value = Random.Range(0.0f, 1.0f);
                if(value > 0.5f)
                {
                    if(value > 0.75f)
                    {
                        rotating = 1;
                    }
                    else
                    {
                        rotating = -1;
                    }
                }
            }
        }

        if(rotating != 0)
        {
            Bixo.transform.Rotate(new Vector3(0.0f, rotating, 0.0f));
        }
        if(walking)
        {
            Vector3 vec = Bixo.transform.forward;
            // Maps (x, y, z) to (z, y, -x), which for a pure yaw equals transform.right: facing
            // (0, 0, 1) the creature moves along (1, 0, 0), Movespeed units per step.
            vec = new Vector3(vec.z,vec.y, -vec.x);
            Bixo.transform.position += Movespeed * vec;

        }


        // Legs swing while walking or turning. After both stop they keep swinging until spawn1's Z
        // angle is within 1 degree of zero, so the legs come to rest near upright.
        if(walking || rotating != 0 || (!(spawn1.transform.rotation.eulerAngles.z >=0.0f && spawn1.transform.rotation.eulerAngles.z <= 1.0f) && !(spawn1.transform.rotation.eulerAngles.z >= 359.0f && spawn1.transform.rotation.eulerAngles.z <= 360.0f)))
        {
            // Diagonal pairs move together: spawn1 and spawn4 turn one way, spawn2 and spawn3 the
            // other. Euler angles are reported from 0 to 360, so the range 30 to 330 means the
            // swing has reached 30 degrees to either side.
            if(dir == "cima")
            {
                spawn1.transform.Rotate(0.0f, 0.0f, 2.0f);
                spawn2.transform.Rotate(0.0f, 0.0f, -2.0f);
                spawn3.transform.Rotate(0.0f, 0.0f, -2.0f);
                spawn4.transform.Rotate(0.0f, 0.0f, 2.0f);
                if (spawn1.transform.rotation.eulerAngles.z >= 30.0f && spawn1.transform.rotation.eulerAngles.z <= 330.0f)
                {
                    dir = "baixo";
                }
            }
            // This is a separate if, not an else, so on the step that switches to "baixo" this
            // block runs too and takes back the 2 degrees: from 28 the angle goes to 30, flips,
            // and is back at 28 in the same step. It then falls through 0 to 330, where it flips
            // to "cima".
            if(dir == "baixo")
            {
                spawn1.transform.Rotate(0.0f, 0.0f, -2.0f);
                spawn2.transform.Rotate(0.0f, 0.0f, 2.0f);
                spawn3.transform.Rotate(0.0f, 0.0f, 2.0f);
                spawn4.transform.Rotate(0.0f, 0.0f, -2.0f);
                if (spawn1.transform.rotation.eulerAngles.z <= 330.0f && spawn1.transform.rotation.eulerAngles.z >= 30.0f)
                {
                    dir = "cima";
                }
            }
        }
    }

    public void criarRabo()
    {
        GameObject pTail = rabos[iRabo].TailPrefab;
        // The pivot is set upright first so the tailSize offset below points straight down. The
        // -38 degree tilt afterwards swings the child tail with the pivot. With tailSize 0.5 the
        // tail hangs 0.5 below the pivot before the tilt.
        spawnRabo.transform.rotation = Quaternion.Euler(0,0,0);
        rabo = Instantiate(pTail, spawnRabo.transform.position, 
            Quaternion.Euler(rabos[iRabo].rX, rabos[iRabo].rY, rabos[iRabo].rZ),spawnRabo.transform);
        rabo.transform.position = spawnRabo.transform.position + new Vector3(0, -rabos[iRabo].tailSize, 0);
        spawnRabo.transform.rotation = Quaternion.Euler(0, 0, -38);
    }
    
    /// <summary>
    /// Steps to the next tail, wrapping after the last: with three tails the index goes 1, 2, 0, 1.
    /// The old tail is destroyed and a new one is built the same way as in criarRabo.
    /// </summary>
    public void trocaRabo()
    {
        iRabo++;
        if (iRabo >= rabos.Count())
        {
            iRabo = 0;
        }
        Destroy(rabo);
        GameObject pTail = rabos[iRabo].TailPrefab;
        spawnRabo.transform.rotation = Quaternion.Euler(0, 0, 0);
        rabo = Instantiate(pTail, spawnRabo.transform.position, 
            Quaternion.Euler(rabos[iRabo].rX, rabos[iRabo].rY, rabos[iRabo].rZ),spawnRabo.transform);
        rabo.transform.position = spawnRabo.transform.position + new Vector3(0,- rabos[iRabo].tailSize,0);
        spawnRabo.transform.rotation = Quaternion.Euler(0, 0, -38);
    }
    public void criarCabeca()
    {
        GameObject pHead = cabecas[iCabeca].HeadPrefab;
        cabeca = Instantiate(pHead, spawnCabeca.transform.position,
            Quaternion.Euler(cabecas[iCabeca].rX, cabecas[iCabeca].rY, cabecas[iCabeca].rZ), spawnCabeca.transform);
    }

    public void trocaCabeca()
    {
        iCabeca++;
        if (iCabeca >= cabecas.Count())
        {
            iCabeca = 0;
        }
        Destroy(cabeca);
        GameObject pHead = cabecas[iCabeca].HeadPrefab;
        // Unlike criarCabeca, this placement adds the entry's Yoffset to the head's height.
        cabeca = Instantiate(pHead, spawnCabeca.transform.position + new Vector3(0,cabecas[iCabeca].Yoffset,0),
            Quaternion.Euler(cabecas[iCabeca].rX, cabecas[iCabeca].rY, cabecas[iCabeca].rZ), spawnCabeca.transform);
    }
    
    public void criarPata()
    {

        GameObject pLeg = patas[iPata].LegPrefab;
        // Each leg is a child of its pivot and hangs bodyHeigh below it, so the swing in
        // FixedUpdate rotates it about the pivot.
        pata1 = Instantiate(pLeg, spawn1.transform);
        pata1.transform.position = spawn1.transform.position + new Vector3(0, -patas[iPata].bodyHeigh, 0);
        pata1.transform.SetParent(spawn1.transform);
        pata2 = Instantiate(pLeg, spawn2.transform);
        pata2.transform.position = spawn2.transform.position + new Vector3(0, -patas[iPata].bodyHeigh, 0);
        pata2.transform.SetParent(spawn2.transform);
        pata3 = Instantiate(pLeg, spawn3.transform);
        pata3.transform.position = spawn3.transform.position + new Vector3(0, -patas[iPata].bodyHeigh, 0);
        pata3.transform.SetParent(spawn3.transform);
        pata4 = Instantiate(pLeg, spawn4.transform);
        pata4.transform.position = spawn4.transform.position + new Vector3(0, -patas[iPata].bodyHeigh, 0);
        pata4.transform.SetParent(spawn4.transform);
        
        // Sets the creature's height from leg length: bodyHeigh 1 gives y = 2 * 1 - 0.25 = 1.75. x
        // and z are kept.
        Bixo.transform.position = new Vector3(Bixo.transform.position.x, 2.0f*patas[iPata].bodyHeigh-0.25f, Bixo.transform.position.z);
        

    }

    /// <summary>
    /// Cycles to the next leg entry with the same wrap as trocaRabo, replaces all four legs and
    /// resets the height.
    /// </summary>
    public void trocarPataDir()
    {
        iPata++;
        if (iPata >= patas.Count())
        {
            iPata = 0;
        }

        Destroy(pata1);
        Destroy(pata2);
        Destroy(pata3);
        Destroy(pata4);
        GameObject pLeg = patas[iPata].LegPrefab;
        pata1 = Instantiate(pLeg, spawn1.transform);
        pata1.transform.position = spawn1.transform.position + new Vector3(0, -patas[iPata].bodyHeigh, 0);
        pata1.transform.SetParent(spawn1.transform);
        pata2 = Instantiate(pLeg, spawn2.transform);
        pata2.transform.position = spawn2.transform.position + new Vector3(0, -patas[iPata].bodyHeigh, 0);
        pata2.transform.SetParent(spawn2.transform);
        pata3 = Instantiate(pLeg, spawn3.transform);
        pata3.transform.position = spawn3.transform.position + new Vector3(0, -patas[iPata].bodyHeigh, 0);
        pata3.transform.SetParent(spawn3.transform);
        pata4 = Instantiate(pLeg, spawn4.transform);
        pata4.transform.position = spawn4.transform.position + new Vector3(0, -patas[iPata].bodyHeigh, 0);
        pata4.transform.SetParent(spawn4.transform);
        
        Bixo.transform.position = new Vector3(Bixo.transform.position.x, 2.0f*patas[iPata].bodyHeigh-0.25f, Bixo.transform.position.z);
    }
    
    public void criarCorpo()
    {
        corpo = Instantiate(corpos[iCorpo].BodyPrefab, spawnCorpo.transform.position, 
            Quaternion.Euler(corpos[iCorpo].rX, corpos[iCorpo].rY, corpos[iCorpo].rZ), spawnCorpo.transform);
        // Leg pivots sit at the four mirrored corners of the body offset: spawn1 (+x, +z), spawn2
        // (-x, +z), spawn3 (+x, -z), spawn4 (-x, -z). With patasSPx 1 and patasSPz 2, spawn4 lands
        // 1 toward -x and 2 toward -z of spawnCorpo.
        spawn1.transform.position = spawnCorpo.transform.position + new Vector3(corpos[iCorpo].patasSPx, corpos[iCorpo].patasSPy, corpos[iCorpo].patasSPz);
        spawn2.transform.position = spawnCorpo.transform.position + new Vector3(-corpos[iCorpo].patasSPx, corpos[iCorpo].patasSPy, corpos[iCorpo].patasSPz);
        spawn3.transform.position = spawnCorpo.transform.position + new Vector3(corpos[iCorpo].patasSPx, corpos[iCorpo].patasSPy, -corpos[iCorpo].patasSPz);
        spawn4.transform.position = spawnCorpo.transform.position + new Vector3(-corpos[iCorpo].patasSPx, corpos[iCorpo].patasSPy, -corpos[iCorpo].patasSPz);
        // Head and tail pivots lie on the body's centre line, with no Z offset.
        spawnCabeca.transform.position = spawnCorpo.transform.position + new Vector3(corpos[iCorpo].cabecaSPx, corpos[iCorpo].cabecaSPy, 0);
        spawnRabo.transform.position = spawnCorpo.transform.position + new Vector3(corpos[iCorpo].raboSPx, corpos[iCorpo].raboSPy, 0);
        
    }
    
    /// <summary>
    /// Moving the pivots also carries the legs, head and tail already parented to them. They follow
    /// the new body without being rebuilt.
    /// </summary>
    public void trocarCorpoDir()
    {
        iCorpo++;
        if (iCorpo >= corpos.Count())
        {
            iCorpo = 0;
        }

        Destroy(corpo);
        corpo = Instantiate(corpos[iCorpo].BodyPrefab, spawnCorpo.transform.position, 
            Quaternion.Euler(corpos[iCorpo].rX, corpos[iCorpo].rY, corpos[iCorpo].rZ), spawnCorpo.transform);
        spawn1.transform.position = spawnCorpo.transform.position + new Vector3(corpos[iCorpo].patasSPx, corpos[iCorpo].patasSPy, corpos[iCorpo].patasSPz);
        spawn2.transform.position = spawnCorpo.transform.position + new Vector3(-corpos[iCorpo].patasSPx, corpos[iCorpo].patasSPy, corpos[iCorpo].patasSPz);
        spawn3.transform.position = spawnCorpo.transform.position + new Vector3(corpos[iCorpo].patasSPx, corpos[iCorpo].patasSPy, -corpos[iCorpo].patasSPz);
        spawn4.transform.position = spawnCorpo.transform.position + new Vector3(-corpos[iCorpo].patasSPx, corpos[iCorpo].patasSPy, -corpos[iCorpo].patasSPz);
        spawnCabeca.transform.position = spawnCorpo.transform.position + new Vector3(corpos[iCorpo].cabecaSPx, corpos[iCorpo].cabecaSPy, 0);
        spawnRabo.transform.position = spawnCorpo.transform.position + new Vector3(corpos[iCorpo].raboSPx, corpos[iCorpo].raboSPy, 0);
    }

    public void activate()
    {
        actv = true;
    }
    public void CreateAnimal()
    {
        // The clone starts at the world origin, at the height the current legs need.
        // FaunaController reads an AnimalController from it and activates it.
        GameObject go = Instantiate(Bixo, new Vector3(0.0f, 2.0f*patas[iPata].bodyHeigh-0.25f, 0.0f), Quaternion.identity);
        controller.GetComponent<FaunaController>().AddInactiveAnimal(go);
    }

}
