/*
 * Shows queued dialogue lines one at a time in a TextBox on a new UI scene. AddMessage fills the
 * queue, Appear shows the scene and the first line, and each NextMessage call advances until the
 * queue is empty.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using System.Collections;
using System.Collections.Generic;
using TuffyUI;
using Tuffy;

namespace Tuffy
{
	public class TalkPopup : Component
	{
		private enum States //talk states
		{
			inactive,
			appearing,
			writing,
			waiting,
			finished,
		}
		
		private Queue messages;
		public TextBox talk;
		private States state;
		
		public TalkPopup()
		{
		}

		public override void Init(GameObject go)
		{
			base.Init(go);
			gameObject.ScheduleComponent(this);
			
			talk = new TextBox();
			messages = new Queue();
		}

		public override void Update(float t)
		{
			base.Update(t);
		}
		
		public void AddMessage(string message)
		{
			this.messages.Enqueue(message);	
		}
		
		public void Appear()
		{
			Scene scene = new Scene();
			
			scene.RootWidget.AddChildLast(talk);
			UISystem.SetScene(scene);
			NextMessage();
		}
		
		public void NextMessage()
		{
			AudioManager.PlaySound("bonk.wav");
			
			// With two lines queued, Appear shows the first, the next call shows the second, and
			// the third call clears the scene and starts the ending.
			if(this.messages.Count > 0)
	 		{
				talk.MessageLabel.Text = messages.Dequeue().ToString();
			}
			else
			{
				UISystem.SetScene(null);
				TuffLevel.Instance.Tuffy.EndingDeath();
			}
		}
	}
}
