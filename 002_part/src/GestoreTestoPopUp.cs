using UnityEngine;

// Pages of a popup: avanti shows the next, indietro the previous; each button hides at its end.
public class GestoreTestoPopUp : MonoBehaviour{
	
	public GameObject[] pagine;
	public GameObject avanti;
	public GameObject indietro;
	private int pagina;
	
	public virtual void Awake(){
		mostra();
	}
	
	public virtual void action(GameObject button){
		if(button==avanti)pagina++;
		else if(button==indietro)pagina--;
		mostra();
	}
	
	void mostra(){
		for(int i=0;i<pagine.Length;i++)
			pagine[i].SetActiveRecursively(i==pagina);
		avanti.active = pagina<pagine.Length-1;
		indietro.active = pagina>0;
	}
}
