/*
 * Builds the tunnel and spawns obstacles at random during play. Start creates 23 rings spaced 10
 * units along z and a pool of 20 inactive spare cubes that it passes to AbstractObstacle.setUp.
 * adaptToTheTrack must run before play starts, because it builds the obstacle array that Update
 * indexes; it also picks the delay matrix for Global.current_track and, on MAELSTROM, adds a
 * TunnelRotation. Each frame while playing, Update fires the pending obstacle once
 * Global.after_delay is below zero and no curve is running. It then picks the next obstacle and
 * sets the wait from the matrix entry for that pair.
 */
using UnityEngine;

public class Tunnel : MonoBehaviour {

    #region INSPECTOR
    public GameObject ring_prefab;
    public GameObject cube_prefab;
    #endregion

    #region OSTACOLI
    /// <summary>
    /// Size of the spare cube pool; on MAELSTROM it is also passed to TunnelRotation.setup.
    /// </summary>
    private const int numero_cubi_di_riserva = 20;
    /// <summary>
    /// Both obstacle sets hold nine entries, matching the 9x9 delay matrices and the nine-entry
    /// rot_delays and practice_delays arrays.
    /// </summary>
    private const int NUMERO_OSTACOLI_0=9;
    private const int NUMERO_OSTACOLI_1=9;
    /// <summary>
    /// Set by adaptToTheTrack; Random.Range's exclusive upper bound keeps every pick in
    /// 0..numero_ostacoli-1.
    /// </summary>
    private static int numero_ostacoli=0;
    #endregion

    //I cubi di riserva servono per non far 
    //diventare invisibili i cubi che stanno dietro ad un oggetto in movimento durante il passaggio di quest'ultimo
    #region RISERVA_CUBI
    private GameObject[] cubi_di_riserva;
    #endregion

    #region DICTIONARY
    /// <summary>
    /// Indexed by obstacle number; the same index selects the rows and columns of delay_matrix.
    /// </summary>
    private AbstractObstacle[] dictionary;
    /// <summary>
    /// Index of the obstacle that Update will invoke next.
    /// </summary>
    public static int pending_animation;
    #endregion

    #region DELAY_MATRIX
    /// <summary>
    /// Row is the obstacle just fired and column the next one; the entry is the wait before the
    /// next fires. For example, delay_matrix_0[3,4] is 13 after Proiettili_Lenti then
    /// Proiettile_Veloce.
    /// </summary>
    private int[,] delay_matrix;
    private int[,] delay_matrix_0 = new int[,]{
        {5,3,4,7,13, 4, 8, 6,4},
        {5,3,3,7,13, 4, 7, 7,4},
        {5,4,5,7,13, 5, 9, 8,5},
        {9,8,10,9,13,13,13,13,10},
        {2,2,5,3,7,  4, 5, 6,4},
        {5,4,6,7,14, 5, 8, 8,5},
        {5,4,5,7,13, 5, 9, 7,5},
        {5,4,5,7,13, 5, 9, 6,5},
        {5,4,5,7,13, 5, 8, 7,4}};
    private int[,] delay_matrix_1 = new int[,]{
        {4,4,4,4,10,4,4,4,8},
        {4,4,4,4,11,4,4,4,9},
        {4,4,4,4,10,4,4,4,8},
        {4,4,4,4,10,4,4,4,8},
        {1,5,4,5,5,4,5,5,4},
        {4,4,4,4,10,4,4,4,8},
        {4,4,4,4,11,4,4,4,9},
        {4,4,4,4,11,4,4,4,10},
        {3,4,4,4,8,4,4,4,4}};

    /// <summary>
    /// Rotation amount per MAELSTROM obstacle index; only indices 4 and 8 (Tre_In_Fila,
    /// RollingPiece) are nonzero.
    /// </summary>
    private int[] rot_delays = new int[] { 0, 0, 0, 0, 2, 0, 0, 0, 2 };
    /// <summary>
    /// Extra wait added on PRACTICE for the next obstacle: indices 3 and 4 get 4, all others get 1.
    /// </summary>
    private int[] practice_delays = new int[] { 1, 1, 1, 4, 4, 1, 1, 1, 1 };

    #endregion

    // Use this for initialization
    void Start () {

        Global.tunnel = this.transform;
            
        // Clears delay, curve, rotation and death state left from a previous run, since static
        // fields outlive scene reloads.
        reset_static_variables();

        Global.rings = new GameObject[23];
        cubi_di_riserva = new GameObject[numero_cubi_di_riserva];
        
        
        for (int i = 0; i < 23; i++){
            // Ring i sits at z = 10*i, so the 23 rings span z 0 to 220.
            Global.rings[i] = Instantiate(ring_prefab, Vector3.forward * 10 * i, Quaternion.identity) as GameObject;
        }

        for (int i = 0; i < numero_cubi_di_riserva; i++){
            // Spares are parented to the tunnel and start inactive until an obstacle activates
            // them.
            cubi_di_riserva[i] = Instantiate(cube_prefab, Vector3.zero, Quaternion.identity) as GameObject;
            cubi_di_riserva[i].transform.parent = transform;
            cubi_di_riserva[i].SetActive(false);
        }

        AbstractObstacle.setUp(cubi_di_riserva);  
    }

    public void adaptToTheTrack(){

        // PRACTICE shares SUPERLUMINAL's obstacles and delays; in Update it differs only by adding
        // practice_delays.
        if (Global.current_track == TRACK.SUPERLUMINAL||Global.current_track == TRACK.PRACTICE) {
            delay_matrix = delay_matrix_0;
            numero_ostacoli = NUMERO_OSTACOLI_0;
        }
        else if(Global.current_track == TRACK.MAELSTROM){
            // The component is added at runtime, so Global.tunnelRotation exists only on
            // MAELSTROM, the only track on which Update touches it.
            gameObject.AddComponent<TunnelRotation>();
            Global.tunnelRotation = GetComponent<TunnelRotation>();
            Global.tunnelRotation.setup(numero_cubi_di_riserva);

            delay_matrix = delay_matrix_1;
            numero_ostacoli = NUMERO_OSTACOLI_1;
        }

        dictionary = setupFunctionDictionary();
        pending_animation = Random.Range(0,numero_ostacoli);

    }
    
    // Update is called once per frame
    void Update () {

        if (!Move.morte && Move.play) {
            // Waits both for the delay to pass and for Global.lunghezza_curva to run out before
            // firing.
            if (Global.after_delay < 0 && Global.lunghezza_curva <= 0) {
                dictionary [pending_animation].invoke();
                // The fired index is kept so the delay lookup uses the (fired, next) pair.
                int temp_i = pending_animation;
                pending_animation = Random.Range (0, numero_ostacoli);
                Global.after_delay = delay_matrix [temp_i, pending_animation];
                if (Global.current_track == TRACK.MAELSTROM) {
                    // A rotation follows one fire in three; of those, one in five starts a
                    // maelstrom when canMaelstromGo allows, so at most 1 in 15 obstacles.
                    int rand = Random.Range(0, 3);
                    if (rand == 0) {
                        if (Random.Range(0, 5) == 0 && Global.tunnelRotation.canMaelstromGo()) {
                            Global.tunnelRotation.maelstrom(rot_delays[temp_i]);
                            // Pads by 8 plus twice the next obstacle's rot_delays value: if the
                            // next index is 8, this adds 8+4=12 to the matrix value. The rotation
                            // itself uses the fired obstacle's value.
                            Global.after_delay += 8 + (rot_delays [pending_animation] * 2);
                            Debug.Log(Global.after_delay);
                        } else {
                            Global.tunnelRotation.addRotationInQueue (rot_delays [temp_i]);
                            // A plain queued rotation pads less: 3 plus twice the next obstacle's
                            // rot_delays value, so 3 or 7.
                            Global.after_delay += 3 + (rot_delays [pending_animation] * 2);
                        }
                    }
                } else if (Global.current_track == TRACK.PRACTICE)
                    Global.after_delay += practice_delays[pending_animation];
            } 
        }
    }

    /// <summary>
    /// Allocates numero_ostacoli slots and fills them for the track; it returns null for NONE.
    /// </summary>
    private AbstractObstacle[] setupFunctionDictionary(){
        dictionary = new AbstractObstacle[numero_ostacoli];
        if(Global.current_track == TRACK.SUPERLUMINAL||Global.current_track == TRACK.PRACTICE){
            dic1();
            return dictionary;
        }
        else if(Global.current_track == TRACK.MAELSTROM){
            dic2();
            return dictionary;
        }
        return null;
    }

    private delegate void Del();

    /// <summary>
    /// Obstacle set for SUPERLUMINAL and PRACTICE; its order fixes the indices used by
    /// delay_matrix_0 and practice_delays.
    /// </summary>
    private void dic1(){

        dictionary[0] = new Scaletta();
        dictionary[1] = new Pezzo_Che_Sporge();
        dictionary[2] = new Pezzo_Che_Rientra();
        dictionary[3] = new Proiettili_Lenti();
        dictionary[4] = new Proiettile_Veloce();
        dictionary[5] = new Curva();
        dictionary[6] = new Croce();
        dictionary[7] = new Rotatore();
        dictionary[8] = new Gradino();
    }

    /// <summary>
    /// MAELSTROM set; its indices map to delay_matrix_1 and rot_delays, and Gradino sits at index 2
    /// here but 8 in dic1.
    /// </summary>
    private void dic2(){

        dictionary[0] = new Colonna_Che_Sporge();
        dictionary[1] = new Criss_Cross();
        dictionary[2] = new Gradino();
        dictionary[3] = new Pezzo_Centrale();
        dictionary[4] = new Tre_In_Fila();
        dictionary[5] = new GradinoAngolo();
        dictionary[6] = new Pezzi_Che_Rientrano();
        dictionary[7] = new ZigZagPiece();
        dictionary[8] = new RollingPiece();
    }

    /// <summary>
    /// Static, so it can be called without a Tunnel instance; Start runs it before building the
    /// rings.
    /// </summary>
    public static void reset_static_variables(){
        Global.array_index = 0;
        Global.after_delay = 0;
        Global.lunghezza_curva = 0;
        Global.is_rotating = false;
        Move.morte = false;
    }
}
