/*
 * A full-resolution screen that fades between 0 (hidden) and 1 (shown) through TransitionInOut and
 * hands control to the screens that follow. GoTo and ExitScreen act at once when there is no
 * fade-out time or the screen has already faded out. Otherwise they set Exiting, fill NextScreens
 * and start a fade-out. UpdateTransitions must then be called each frame: when the value reaches 0
 * it removes the screen and adds the queued screens. The zero-duration branch of TransitionOut
 * does the same work immediately.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SymeMex
{
	public class GameScreen : LayoutBox
	{
		public bool Active = true;

		public bool Popup;
		public bool FullPopup;

		public bool Hidden;

		public bool AlwaysUpdating;
		public bool ActiveWhenCovered;

		public bool Exiting;

		public ScreenManager ScreenManager;

		public List<GameScreen> NextScreens = new List<GameScreen>();

		public AnimationManager AnimationManager = new AnimationManager();
		public FloatManager TransitionInOut = new FloatManager(0);

		public float TransitionInTime;
		public bool TransitioningIn;

		public float TransitionOutTime;
		public bool TransitioningOut;

		PlayerIndex? controllingPlayer;
		public PlayerIndex? ControllingPlayer
		{
			get { return controllingPlayer; }
			internal set { controllingPlayer = value; }
		}

		bool isSerializable = true;
		public bool IsSerializable
		{
			get { return isSerializable; }
			protected set { isSerializable = value; }
		}

		/// <summary>
		/// Every screen starts at Vector2.Zero, sized to the inner resolution, with a centred
		/// origin.
		/// </summary>
		public GameScreen() : base(Vector2.Zero, BaseGame.Resolution.Inner.Rectangle.Width, BaseGame.Resolution.Inner.Rectangle.Height) { }

		public virtual void Activate(bool instancePreserved) { }

		public virtual void Deactivate() { }

		public virtual void Unload() { }

		public virtual void Layout() { }

		public virtual void Update() { }

		public virtual void HandleInput() { }

		public virtual void Draw() { }

		/// <summary>
		/// A positive time replaces the stored TransitionInTime, and any other value reuses it.
		/// With no stored time the screen jumps straight to 1. Clearing TransitioningOut stops a
		/// pending fade-out from ever finishing its removal or chaining.
		/// </summary>
		public void TransitionIn(float time)
		{
			TransitioningOut = false;
			if (time > 0) TransitionInTime = time;
			if (TransitionInTime > 0)
			{
				TransitioningIn = true;
				TransitionInOut.MoveTo(1, TransitionInTime);
			}
			else
			{
				TransitionInOut.Value = 1;
			}
		}

		public void TransitionIn()
		{
			TransitionIn(-1);
		}

		/// <summary>
		/// With no stored fade-out time, the exit and chaining that UpdateTransitions would do
		/// happen here immediately.
		/// </summary>
		public void TransitionOut(float time)
		{
			TransitioningIn = false;
			if (time > 0) TransitionOutTime = time;
			if (TransitionOutTime > 0)
			{
				TransitioningOut = true;
				TransitionInOut.MoveTo(0, TransitionOutTime);
			}
			else
			{
				if (Exiting) ScreenManager.RemoveScreen(this);
				if (NextScreens.Count > 0)
				{
					// The queue is copied and emptied before any screen is added, so a later
					// completed fade-out cannot add the same screens again. Follow-on screens
					// always go to PlayerIndex.One, not ControllingPlayer.
					List<GameScreen> nextscreens = new List<GameScreen>();
					foreach (GameScreen screen in NextScreens) nextscreens.Add(screen);
					NextScreens.Clear();
					foreach (GameScreen screen in nextscreens) ScreenManager.AddScreen(screen, PlayerIndex.One);
				}
				TransitionInOut.Value = 0;
			}
		}

		public void TransitionOut()
		{
			TransitionOut(-1);
		}

		/// <summary>
		/// This only reads TransitionInOut.Value and does not advance it. A fade finishes when the
		/// value reaches 0 (out) or 1 (in).
		/// </summary>
		public void UpdateTransitions(float time)
		{
			if (TransitioningOut)
			{
				// Falling To Inactive...
				if (TransitionInOut.Value <= 0)
				{
					TransitioningOut = false;
					if (Exiting) ScreenManager.RemoveScreen(this);
					if (NextScreens.Count > 0)
					{
						List<GameScreen> nextscreens = new List<GameScreen>();
						foreach (GameScreen screen in NextScreens) nextscreens.Add(screen);
						NextScreens.Clear();
						foreach (GameScreen screen in nextscreens) ScreenManager.AddScreen(screen, PlayerIndex.One);
					}
				}
				
			}
			else if (TransitioningIn && TransitionInOut.Value >= 1) TransitioningIn = false;
		}

		public void BaseUpdate()
		{
			AnimationManager.Update(BaseGame.GameTime);
		}

		public void GoTo(GameScreen screen1, GameScreen screen2, GameScreen screen3, bool exitscreen,  int removeMore)
		{
			// A value of zero leaves the manager's earlier RemoveMore untouched. Setting it before
			// any removal means it is already in place when RemoveScreen runs.
			if (removeMore > 0)
				ScreenManager.RemoveMore = removeMore;
			// Either condition means no fade is needed, so the switch happens this call. For
			// example, TransitionOutTime 0.5 with Value 1 takes the deferred branch instead.
			if (TransitionOutTime == 0 || TransitionInOut.Value <= 0)
			{
				if (exitscreen) ScreenManager.RemoveScreen(this);
				ScreenManager.AddScreen(screen1, PlayerIndex.One);
				ScreenManager.AddScreen(screen2, PlayerIndex.One);
				ScreenManager.AddScreen(screen3, PlayerIndex.One);
			}
			else
			{
				if (exitscreen) Exiting = true;
				// TransitionOut runs before the queue is refilled. This works because, with a
				// positive fade-out time, it only starts the fade and reads NextScreens later.
				TransitionOut();
				// Clearing replaces any screens queued by an earlier GoTo instead of appending to
				// them.
				NextScreens.Clear();
				NextScreens.Add(screen1);
				NextScreens.Add(screen2);
				NextScreens.Add(screen3);
			}
		}
		public void GoTo(GameScreen screen1, GameScreen screen2, GameScreen screen3, bool exitscreen)
		{
			GoTo(screen1, screen2, screen3, exitscreen, 0);
		}
		public void GoTo(GameScreen screen1, GameScreen screen2, GameScreen screen3)
		{
			GoTo(screen1, screen2, screen3, false);
		}

		public void GoTo(GameScreen screen1, GameScreen screen2, bool exitscreen, int removeMore)
		{
			if (removeMore > 0)
				ScreenManager.RemoveMore = removeMore;
			if (TransitionOutTime == 0 || TransitionInOut.Value <= 0)
			{
				if (exitscreen) ScreenManager.RemoveScreen(this);
				ScreenManager.AddScreen(screen1, PlayerIndex.One);
				ScreenManager.AddScreen(screen2, PlayerIndex.One);
			}
			else
			{
				if (exitscreen) Exiting = true;
				TransitionOut();
				NextScreens.Clear();
				NextScreens.Add(screen1);
				NextScreens.Add(screen2);
			}
		}
		public void GoTo(GameScreen screen1, GameScreen screen2, bool exitscreen)
		{
			GoTo(screen1, screen2, exitscreen, 0);
		}
		public void GoTo(GameScreen screen1, GameScreen screen2)
		{
			GoTo(screen1, screen2, false);
		}

		public void GoTo(GameScreen screen, bool exitscreen, int removeMore)
		{
			if (removeMore > 0)
				ScreenManager.RemoveMore = removeMore;
			if (TransitionOutTime == 0 || TransitionInOut.Value <= 0)
			{
				if (exitscreen) ScreenManager.RemoveScreen(this);
				ScreenManager.AddScreen(screen, PlayerIndex.One);
			}
			else
			{
				if (exitscreen) Exiting = true;
				TransitionOut();
				NextScreens.Clear();
				NextScreens.Add(screen);
			}
		}
		public void GoTo(GameScreen screen, bool exitscreen)
		{
			GoTo(screen, exitscreen, 0);
		}
		public void GoTo(GameScreen screen)
		{
			GoTo(screen, false);
		}

		/// <summary>
		/// Works like GoTo with no follow-on screens.
		/// </summary>
		public void ExitScreen(int RemoveMore)
		{
			if (RemoveMore > 0)
				ScreenManager.RemoveMore = RemoveMore;
			if (TransitionOutTime == 0 || TransitionInOut.Value <= 0)
				ScreenManager.RemoveScreen(this);
			else
			{
				TransitionOut();
				Exiting = true;
			}
		}
		public void ExitScreen()
		{
			ExitScreen(0);
		}

		/// <summary>
		/// Identical to ExitScreen except that the count goes to ScreenManager.ExitMore rather than
		/// RemoveMore.
		/// </summary>
		public void ExitMultipleScreen(int ExitMore)
		{
			if (ExitMore > 0)
				ScreenManager.ExitMore = ExitMore;
			if (TransitionOutTime == 0 || TransitionInOut.Value <= 0)
				ScreenManager.RemoveScreen(this);
			else
			{
				TransitionOut();
				Exiting = true;
			}
		}
		public void ExitMultipleScreen()
		{
			ExitMultipleScreen(0);
		}
	}
}
