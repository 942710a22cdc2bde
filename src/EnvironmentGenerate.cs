/*
 * Builds an endless track from a pool of inactive copies of the environment prefabs, placing a
 * random copy after the last piece. Awake fills CurrentPrefab with aipool_number copies of every
 * prefab, picks a first index and raises activateprefab. FixedUpdate then activates that copy one
 * Zdis step past lastgameobject and moves lastgameobject to the copy's last child. Other scripts
 * drive it through the static flags: middle makes it choose the next inactive copy, and while
 * fsttime is true TotalZlen is recomputed every physics step.
 */
using UnityEngine;
using System.Collections.Generic;


public class EnvironmentGenerate : MonoBehaviour
{

    public List<GameObject> EnvironmentPrefab;
    public List<GameObject> CurrentPrefab;
    public List<GameObject> fineshedprefab;

    public GameObject defaultgameobject;
    public GameObject lastgameobject;
    public GameObject updategameobj;
    public GameObject checkgmobj;

    private Renderer rendr;
    private Bounds bounds;
    private GameObject player;
    private GameObject preobj;
    public static bool lst, middle;

    private int i;
    private float Zdis;
    public static int totalenvironment_pieces;
    RayCaster raycst;
    public static float TotalZlen;
    public static float updatepos;
    public static GameObject firstgameobj;
    public static GameObject finalgameobj;
    GameObject source;
    public static bool fsttime;

    public int aipool_number;

    bool firsttime;
    public static float parent_pos;
    
    void Awake()
    {
        fsttime = true;
        totalenvironment_pieces = 1;
        rendr = defaultgameobject.GetComponent<Renderer>();
        bounds = rendr.bounds;
        // Every new copy is placed exactly this z size of the default piece beyond the last one,
        // whatever its own length.
        Zdis = bounds.size.z;
        lastgameobject = defaultgameobject;
        player = GameObject.FindGameObjectWithTag("Player");
        // Example: with aipool_number 2 and three prefabs, six inactive copies are made and
        // parented here, so the child scans below find them.
        for (int i = 0; i < aipool_number; i++)
        {
            for (int j = 0; j < EnvironmentPrefab.Count; j++)
            {
                GameObject enviprefab_instatntiate = Instantiate(EnvironmentPrefab[j]) as GameObject;
                enviprefab_instatntiate.transform.parent = gameObject.transform;
                CurrentPrefab.Add(enviprefab_instatntiate);
                enviprefab_instatntiate.SetActive(false);
            }
        }
        firstgameobj =  playercontroller.fstobj;
        // source is this object's last child and finalgameobj is that child's last child, so both
        // GetChild calls need at least one child to exist.
        source = transform.GetChild(transform.childCount - 1).gameObject;
        finalgameobj = source.transform.GetChild(source.transform.childCount-1).gameObject;
        // SelectRandomPrefab only raises a flag, so this first copy is actually placed in the
        // first FixedUpdate.
        nextPrefab = Random.Range(0, CurrentPrefab.Count);
        SelectRandomPrefab();
    }
    void Start()
    {
       
        
    }
    void FixedUpdate()
    {
        if (activateprefab)
        {
            CurrentPrefab[nextPrefab].transform.gameObject.SetActive(true);
            CurrentPrefab[nextPrefab].transform.position = new Vector3(lastgameobject.transform.position.x, lastgameobject.transform.position.y, lastgameobject.transform.position.z + Zdis);
            // The next copy lands Zdis beyond this last child's position, not beyond the copy's
            // root.
            lastgameobject = CurrentPrefab[nextPrefab].transform.GetChild(CurrentPrefab[nextPrefab].transform.childCount - 1).gameObject;
            finalgameobj = lastgameobject;
            checkgmobj = CurrentPrefab[nextPrefab];
            // The counter grows by the copy's child count, and choosing a new copy in the middle
            // branch resets it to 1.
            totalenvironment_pieces += CurrentPrefab[nextPrefab].transform.childCount;
            activateprefab = false;
        }
        if (fsttime)
        {
            firstgameobj = environmentloop.fstobj;
            source = transform.GetChild(transform.childCount - 1).gameObject;
            finalgameobj = source.transform.GetChild(source.transform.childCount - 1).gameObject;
            TotalZlength();
        }
        
        if (EnvironmentPrefab.Count != 0)
        {
            if (lst)
            {
                updategameobj = environmentloop.evnobj;
                lst = false;
            }

            if (middle)
            {
                // Random indices are drawn again until the chosen copy is inactive, so a piece
                // already on the track is never moved.
                do
                {
                    nextPrefab = Random.Range(0, CurrentPrefab.Count);
                }
                while (CurrentPrefab[nextPrefab].activeInHierarchy);
                if (!CurrentPrefab[nextPrefab].activeInHierarchy)
                {
                    SelectRandomPrefab();
                    totalenvironment_pieces = 1;
                    middle = false;
                }
                else
                {
                    middle = true;
                }
            }
        }
    }
    void TotalZlength()
    {
        
        // Sums the default piece's z size with the renderer bounds z size of every child of each
        // active pooled copy, so each such child needs a Renderer.
        float tot_zlen = defaultgameobject.renderer.bounds.size.z;
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (gameObject.transform.GetChild(i).gameObject.activeInHierarchy)
            {
                GameObject source = gameObject.transform.GetChild(i).gameObject;
                for (int j = 0; j < source.transform.childCount; j++)
                {
                    tot_zlen += source.transform.GetChild(j).GetComponent<Renderer>().bounds.size.z;
                }
            }
        }
        TotalZlen = tot_zlen;
    }

    int nextPrefab;
    bool activateprefab;
    void SelectRandomPrefab()
    {
        activateprefab = true;
        }
    }
