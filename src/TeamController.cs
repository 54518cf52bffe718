/**
 * 
 * Classe que gerencia o a seleção de Team do player
 * Essa classe se mantem viva em todas as cenas.
 *
**/
using UnityEngine;

public class TeamController : MonoBehaviour {

    public static int           teamSelected;
    public int          team;

    void Awake() {
        DontDestroyOnLoad(this);
    }

	void Update () {
	
	}

    public void SelectTeam(int _team){
        // The static copy lets other scenes read the choice without a reference to this component.
        teamSelected = team = _team;
    }
}//End class
