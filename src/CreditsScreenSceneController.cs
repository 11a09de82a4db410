/*
 * Plays the credits: starts the title music, marks the game as completed for this session, runs a
 * black camera fade, then cycles through role and name pairs by chaining fade-in and fade-out
 * tweens whose completion callbacks call each other. After the last pair, a second black camera
 * fade runs and the title scene loads. Roles and Names are parallel lists indexed by creditIndex,
 * so they must stay the same length.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class CreditsScreenSceneController : MonoBehaviour
{
	[SerializeField]
	private GameObject Rabbit;
	
	#region setup
	
	[SerializeField]
	private tk2dTextMesh RoleText;
	[SerializeField]
	private tk2dTextMesh NameText;
	
	private GameObject[] textMeshes;
	
	private readonly List<string> Roles;
	private readonly List<string> Names;
	
	private float timeToShowEachCreditFor;
	
	private float fadeUpTime;
	private float fadeDownTime;
	
	private int creditIndex;
	
	public CreditsScreenSceneController ()
	{
		this.timeToShowEachCreditFor = 4f;
		
		this.fadeUpTime = 3.0f;
		this.fadeDownTime = 2.0f;
		
		this.Roles = new List<string> { "Design/programming", "Audio", "Additional graphic design", "Special thanks" };
		this.Names = new List<string>
		{
			"Jordan Doe",
			"Riley Roe/Roe Sound",
			"Casey Moe",
			"Morgan Poe\nTaylor Loe\nAvery Koe"
		};
	}
	
	#endregion
	
	#region instantiation and startup logic
	
	private void Start ()
	{
		this.textMeshes = new GameObject[]{this.RoleText.gameObject, this.NameText.gameObject};
		
		Messenger<string>.Broadcast(AudioEventNames.PlayMusic.ToString(), "title_screen");
		
		SessionData.HasAlreadyCompletedGame = true;

		// Texts start invisible so the first fade-in begins from zero alpha.
		TweenUtils.InstantlyFadeElementsToZeroAlpha(this.textMeshes);
		CameraFade.StartAlphaFade(Color.black, true, fadeUpTime, fadeUpTime, ShowNextCredit);
	}
	
	#endregion
	
	#region when all credits are showing
	
	private void ShowNextCredit ()
	{
		float delay = 0.0f;
		
		// Only the first credit waits an extra 6 seconds before its text starts fading in.
		if (creditIndex == 0)
		{
			delay = 6.0f;
		}
		
		if (creditIndex < this.Roles.Count)
		{
			this.RoleText.text = this.Roles[creditIndex];
			this.NameText.text = this.Names[creditIndex];
			
			// Incremented before the fade, so the next ShowNextCredit call through HideCredit
			// reads the next pair; with 4 roles, the fifth call takes the else branch.
			creditIndex++;
			
			TweenUtils.FadeElementsToFullAlpha(textMeshes, this.fadeUpTime, 0f, delay, false, HideCredit);
		}
		else
		{
			HandleAllCreditsShown();
		}
	}
	
	private void HideCredit ()
	{
		TweenUtils.FadeElementsToZeroAlpha(textMeshes, this.fadeDownTime, 0f, 0f, false, ShowNextCredit);
	}
	
	private void HandleAllCreditsShown ()
	{
		CameraFade.StartAlphaFade(Color.black, false, 3f, 3f, EndScene);
	}
	
	#endregion
	
	#region ending scene
	
	private void EndScene ()
	{
		Application.LoadLevel("title");
	}
	
	#endregion
}
