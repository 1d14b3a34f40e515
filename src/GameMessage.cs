/*
 * Timed on-screen message. Awake builds the headline and body text and hides every sprite until
 * RevealMessage is called. RevealMessage shows the box fading in over two seconds, and a coroutine
 * then waits TimeShown seconds, fades it out over one second and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameMessage : MonoBehaviour {
	public string Headline;
	public string[] MessageTextLines;
	/// <summary>
	/// A private field, so every message stays up for 5 seconds.
	/// </summary>
	float TimeShown = 5;
	public PackedSprite MyBackground;
	public PackedSprite MyBackground02;
	public SpriteText HeadlineSprite;
	public SpriteText TextSprite;
	public bool dangerbox;
	// Use this for initialization
	void Awake () {
	
		FillSpriteText();
		MyBackground.gameObject.renderer.enabled = false;
		MyBackground02.gameObject.renderer.enabled = false;
		HeadlineSprite.renderer.enabled = false;
		TextSprite.renderer.enabled = false;
	}

	internal void RevealMessage ()
	{
		iTween.FadeFrom(this.gameObject, 0f,2);
		MyBackground.gameObject.renderer.enabled = true;
		// Only danger boxes show the second background.
		if (dangerbox)
		{
			MyBackground02.gameObject.renderer.enabled = true;
		}
		else
		{
			MyBackground02.gameObject.renderer.enabled = false;
		}
		HeadlineSprite.renderer.enabled = true;
		TextSprite.renderer.enabled = true;
		StartCoroutine(WaitToFadeOut(TimeShown));
	}
	
	private void FillSpriteText()
	{
		HeadlineSprite.Text = Headline;
		string tempTextLines = string.Empty;
		foreach (string textLine in MessageTextLines) 
		{
			// Every line, including the last, is followed by a newline, so the body ends with a
			// trailing line break.
			tempTextLines += textLine + Environment.NewLine;
		}
		TextSprite.Text = tempTextLines;
	}

	IEnumerator<WaitForSeconds> WaitToFadeOut(float TimeShown){
		yield return new WaitForSeconds(TimeShown);
		iTween.FadeTo(this.gameObject, 0f,1);

		// Waits out the one-second fade before destroying, so the box disappears about six seconds
		// after the reveal.
		yield return new WaitForSeconds(1f);
		Destroy(this.gameObject);

	}
}
