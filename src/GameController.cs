/*
 * Runs a gameplay round: while gameStart is set, Update raises the score every second, spawns a
 * random enemy prefab at a random spawn point every timeSpawn seconds, shortens that interval, and
 * drops special items on their own timer. Other scripts feed it through AddTime, AddMoeda,
 * StartSpecial and Morreu, and Morreu ends the run and hands the score to Data. The same
 * GameObject must carry GameService, ControlScene, TouchControll, Data and SpwnSpecial, since they
 * are fetched with GetComponent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	//Mecanica
	[Header("Mecânica")]
	public GameObject[] spawns;
	public GameObject[] enemys;
	public GameObject[] prefabs;

	public float cronometerSpawn;
	public float timeSpawn;

	[Space(20)]
	[Header("GameConfig")]
	public float cronometerNextLevel;
	public float timeNextLevel;
	public bool startSpawn;
	public bool gameStart;

	//Tela de GameOver
	[Space(20)]
	[Header("GameOver config")]
	public GameObject formGameOver;
	public GameObject formGameplay;
	public Text pontosObtidos;
	public Text moedasObtidas;

	//UI
	[Space(20)]
	[Header("UI")]
	public int moedas;
	public int timeInGame;
	private float cronometroTime;
	public Text labelTime;
	public Text labelCoin;

	//Menssagem especial##############################
	[Space(20)]
	[Header("SE SPECIAL ATIVO")]


    public GameObject LabelSpecialOb;
	public Text labelSpecial;
	public float cronometroSpecialControl;
	public bool startSpecialControl;

	public int timeSpe = 10;

    //Especial
    [Space(20)]
    [Header("Especial")]
    public float cronometroSpecial;
    public int timeSpawnSpecialItem;
    public bool startSpecialBol;
    public GameObject[] specialModels;

	//Efeitos
	[Space(20)]
	[Header("Sounds")]
	public AudioSource saidaEffects;
	public AudioClip coinCollected;

	//Efeitos prefabs
	[Space(20)]
	[Header("Effects prefab")]
	public GameObject explosion;
	public GameObject coinCollect;

	void Update(){

		VerificarPontos ();

		if (gameStart == true) {

			startSpawn = true;

			cronometroTime += Time.deltaTime;

			// While a special is active, the special-item timer is held at zero, so no new special
			// item drops until timeDisableSpe ends it; otherwise dropping is re-armed every frame.
			if (startSpecialControl == false)
				startSpecialBol = true;
			else
				cronometroSpecial = 0;
			

			// The score grows by 3 per whole second of play, e.g. 20 seconds give 60, before the
			// bonuses from AddTime.
			if(cronometroTime >= 1){
				
				cronometroTime = 0;
				timeInGame += 3;
			}

			if (startSpecialBol == true) {

				cronometroSpecial += Time.deltaTime;

				if (cronometroSpecial >= timeSpawnSpecialItem) {

					cronometroSpecial = 0;
					SpawnSpecialPrefab (Random.Range (0, spawns.Length), Random.Range (0, specialModels.Length));

				}
					
			}

			//Alteração no progama de spawn
			if (timeSpawn > 0.7f) {
				
				// Every timeNextLevel seconds the spawn interval drops by 0.1 until it is at or
				// below 0.7, so it can end up to 0.1 under that; e.g. 0.75 goes to 0.65 and then
				// stops.
				cronometerNextLevel += Time.deltaTime;

				if (cronometerNextLevel >= timeNextLevel) {

					cronometerNextLevel = 0;
					timeSpawn -= 0.1f;
				
				}
			
			} else {
			
				cronometerNextLevel = 0;
			}
				
		} else {
		
			// Pausing clears the partial second so it is not carried over, while cronometerSpawn
			// keeps its value and resumes from there.
			startSpawn = false;
			cronometroTime = 0;

		}

		if (startSpawn == true) {
		
			cronometerSpawn += Time.deltaTime;
		
		}

		//Press your sentence special
		if (startSpecialControl == true) {
			// Counts the special down on screen, one step per second from timeSpe, normally 10 to
			// 0; timeDisableSpe restores 10 when the ten seconds end.
			cronometroSpecialControl += Time.deltaTime;

			if (cronometroSpecialControl >= 1) {
				cronometroSpecialControl = 0;
				timeSpe--;
			}
			labelSpecial.text = timeSpe.ToString ();
		} else {
			cronometroSpecialControl = 0;
		}
	
		//Spawn
		if (cronometerSpawn >= timeSpawn) {
		
			cronometerSpawn = 0;
			// Integer Random.Range excludes its upper bound, so indices run from 0 to Length - 1;
			// both arrays need at least one entry.
			SpawnModel (Random.Range(0,prefabs.Length), Random.Range(0,spawns.Length));

		}

		//Labels
		labelTime.text = timeInGame.ToString();
		labelCoin.text = moedas.ToString();

	}

	public void GetSpecial(){

		gameObject.GetComponent<SpwnSpecial> ().SpawnOb ();

	}

	/// <summary>
	/// Undoes Morreu's UI and audio changes at once but delays gameStart by five seconds before
	/// scoring and spawning resume.
	/// </summary>
	public void Restaurar(){

		GetComponent<ControlScene> ().EnableAll ();
		GetComponent<TouchControll> ().EnableAll ();
		gameObject.GetComponent<ControlScene> ().StartTrilha ();
		formGameOver.SetActive (false);
		formGameplay.SetActive (true);

		StartCoroutine (timeEnableGameOfVideo ());

	}

	IEnumerator timeEnableGameOfVideo(){

		yield return new WaitForSeconds (5);
		gameStart = true;

	}
	
	/// <summary>
	/// Called by SpecialInventory.Acti. A second call within ten seconds starts another timer, and
	/// the first timer to finish hides the label and resets timeSpe early.
	/// </summary>
	public void StartSpecial(){

        LabelSpecialOb.SetActive(true);
        startSpecialControl = true;
        startSpecialBol = false;
        StartCoroutine (timeDisableSpe());

	}

	IEnumerator timeDisableSpe(){

		yield return new WaitForSeconds (10);

        LabelSpecialOb.SetActive(false);
        startSpecialControl = false;
        timeSpe = 10;
        startSpecialBol = true;

	}
	
	public void AddMoeda(int qn){

		moedas += qn;

	}

	public void AddTime(){

		timeInGame += Random.Range (3, 9);

	}

	void SpawnModel(int indiceModel, int indiceSpawn){
	
		Instantiate (prefabs [indiceModel], spawns [indiceSpawn].transform.position, spawns[indiceSpawn].transform.rotation);

	}

    void SpawnSpecialPrefab(int indiceSpawn, int indiceItem)
    {

        Instantiate(specialModels [indiceItem], spawns[indiceSpawn].transform.position, spawns[indiceSpawn].transform.rotation);

    }
	

    //Quando o player morrer, o jogo por sua vez mostrara o form de gameover com os pontos obtidos
    public void Morreu(){
        
		
		GetComponent<GameService> ().PegarConquista("YOUR_ACHIEVEMENT_ID_GAME_OVER");
		// Clearing gameStart stops scoring and spawning from the next frame; the shown score and
		// the record check both read timeInGame after this.
		gameStart = false;
		GetComponent<ControlScene> ().DisableAll ();
		GetComponent<TouchControll> ().DisableAll ();

		formGameOver.SetActive (true);
		formGameplay.SetActive (false);
		pontosObtidos.text = timeInGame.ToString ();
		moedasObtidas.text = moedas.ToString ();

		gameObject.GetComponent<ControlScene> ().DisableTrilha ();
		GetComponent<Data> ().VerificarRecord (timeInGame);
    }

	//Volta ao menu inicial
	public void VoltarMenu(){

		Application.LoadLevel ("Menu");

	}

	public void Restart(){

		// Reloading the current scene rebuilds every object, so score, coins and timers go back to
		// their scene values.
		Application.LoadLevel (Application.loadedLevel);

	}

	public void Reiniciar(){
	
		Restart ();

	}

	//Modul metodos

	private void VerificarPontos(){

		// Runs every frame, so an achievement is reported on each frame the score sits inside one
		// of these windows; GameService drops the reports while the user is not signed in.
		if (timeInGame >= 100 & timeInGame <= 120) {

			GetComponent<GameService> ().PegarConquista ("YOUR_ACHIEVEMENT_ID_SCORE_100");
		
		} 

		if (timeInGame >= 200 & timeInGame <= 230) {

			GetComponent<GameService> ().PegarConquista ("YOUR_ACHIEVEMENT_ID_SCORE_200");

		} 

		if (timeInGame >= 500 & timeInGame <= 530) {

			GetComponent<GameService> ().PegarConquista ("YOUR_ACHIEVEMENT_ID_SCORE_500");

		}

		if (timeInGame >= 1000 & timeInGame <= 1300) {

			GetComponent<GameService> ().PegarConquista ("YOUR_ACHIEVEMENT_ID_SCORE_1000");

		}

		if (timeInGame >= 2000 & timeInGame <= 2300) {

			GetComponent<GameService> ().PegarConquista ("YOUR_ACHIEVEMENT_ID_SCORE_2000");

		}
	}

}
