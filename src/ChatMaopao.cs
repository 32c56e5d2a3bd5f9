/*
 * Shows chat messages one at a time in an animated bubble. AddMSG queues a message unless it is
 * null or equal to the last one queued. Each frame, if the animation is idle, Update shows the
 * head of the queue, shortened by Replace, and plays the animation. AnimationFinish clears the
 * text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatMaopao : MonoBehaviour
{
	public Animation animation;

	public UILabel textLabel;

	public GameObject goStata1;

	public GameObject goStata2;

	private bool Change;

	private string lastMsg = string.Empty;

	/// <summary>
	/// Messages are shown in first-in, first-out order, one per animation run.
	/// </summary>
	private List<string> msgQueue = new List<string>();

	private void Update()
	{
		if (this.msgQueue.Count > 0 && !this.animation.isPlaying)
		{
			this.textLabel.text = this.Replace(this.msgQueue[0]);
			this.msgQueue.RemoveAt(0);
			this.animation.Play("ChatAnimation_cross1");
		}
	}

	public void AddMSG(string Msg)
	{
		// Only consecutive repeats are dropped: "A", "A", "B", "A" queues "A", "B", "A".
		if (Msg != null && !this.lastMsg.Equals(Msg))
		{
			this.msgQueue.Add(Msg);
			this.lastMsg = Msg;
		}
	}

	private void AnimationFinish()
	{
		this.textLabel.text = string.Empty;
	}

	public void ChangeStata(bool show1)
	{
	}

	public string Replace(string str)
	{
		// Text over 45 characters keeps its first 45 and gains "....", e.g. 50 characters become
		// 49.
		if (str.Length > 45)
		{
			str = str.Substring(0, 45);
			str += "....";
		}
		return str;
	}
}
