/*
 * Wraps Google Play Games sign-in, achievements and the leaderboard. Start activates the platform
 * and signs in, and on the Menu scene it reports the first-play achievement. After a successful
 * sign-in, the stored record is submitted to the leaderboard.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class GameService : MonoBehaviour {

	void Start(){
	
		PlayGamesPlatform.Activate ();
		ConectarGooogle ();

		if (Application.loadedLevelName == "Menu") {
		
			PegarConquista ("YOUR_ACHIEVEMENT_ID_FIRST_PLAY");

		}
			
	}

	public void ConectarGooogle(){

		Social.localUser.Authenticate ((bool success) => {
		
		
			if(success == true){
			
				EnviarScoreParaRank(PlayerPrefs.GetInt("record"));
			
			}else{
				Debug.Log("Erro");
			}
		
		
		});

	}

	public void PegarConquista(string conquista){
	
		// Reports nothing while the user is not signed in; a progress value of 100 marks the
		// achievement as complete.
		if (Social.localUser.authenticated) {
		
			Social.ReportProgress (conquista, 100.0, (bool success) => {
			
				if(success == true){
				
					Debug.Log("Conquista pega");
				
				}else{
					
					Debug.Log("Erro!");
				}
			
			});
		
		}
	
	}

	public void EnviarScoreParaRank(int pontos){

		if (Social.localUser.authenticated) {
		
			Social.ReportScore (pontos, "YOUR_LEADERBOARD_ID", (bool success) => {
			
				if(success == true){
				
					Debug.Log("Ok!");

				} else{
					
					Debug.Log("Erro!");

				}
			});
		
		} 

	
	}

	public void AbrirRank(){

		Social.ShowLeaderboardUI ();

	}

	public void AbrirConquistas(){
	
		Social.ShowAchievementsUI ();
	
	}


}
