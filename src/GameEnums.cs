/*
 * Shared enumerations, nested in one serializable class so other scripts name them as GameEnums.X.
 * Most start at 1, so an enum field left at its default of zero matches no named member.
 * AnimEventEnum has no explicit values and LeaderBoardEnum starts at Overall = 0, so both have a
 * member at zero.
 */
using UnityEngine;
[System.Serializable]
public class GameEnums {

	public enum EnemyTypeEnum{
		Beetle = 1,
		BumbleBee = 2,
		Lava = 3
	}
	public enum CollectableTypeEnum{
		Rock = 1,
		Roller = 2
	}

	public enum GiftEnum{
		Magneto = 1
	}

	public enum AnimEventEnum{
		/// <summary>
		/// With no explicit values these run from Environ_Straight = 0 up to Slider = 16 in
		/// declaration order.
		/// </summary>
		Environ_Straight, Environ_90, Hatch_new, Roller, Wind, Fly, Interacting, TakingDmg, PickingUp, Immortal, Death, Idle, Lever, GameOver, RollerCom, SlideObject, Slider
		
	}
	public enum PlayerAnimEnum{
		/// <summary>
		/// Only Idle is set; the rest count on from it, so Hurt is 2, GoRight is 18 and Happy is
		/// 19.
		/// </summary>
		Idle = 1,Hurt,Death,Pickup,Spawn,Immortal,PushUp,PushDown,PushLeft,PushRight,WindUp,WindDown,WindLeft,WindRight,GoUp,GoDown,GoLeft,GoRight,
		Happy
	}

	public enum OtherAnims{
		/// <summary>
		/// The values skip 2 to 5, so 6, 7 and 8 must be written out explicitly.
		/// </summary>
		Free = 1,
		ShieldSpawn = 6,
		ShieldDie = 7,
		DoubleShield = 8
	}

	public enum JointTypeEnum{
		ConfigurableRoller = 1,ConfigurableRock = 2
	}
	
	public enum LayerEnum{
		Player = 1, PlayerInvulnerable = 2,PlayerDead = 3,NoCollision = 4,AudioTrigger = 5,Triggers = 6,PlayerTrigger =7,Consumable=8,Collectables = 9,Walls = 10,
		EnemyObjects = 11, Breakable = 12
	}

	public enum SeasonEnum{
		/// <summary>
		/// Season2 takes the next value, 2.
		/// </summary>
		Season1 = 1, Season2
	}

	[SerializeField] public enum PlayerPrefInputEnum{
		Normal = 1,TopDown = 2,Vertical = 3,JoystickLeft=4,JoystickRight=5,Joystick=6
	}

	public enum PlayerPrefEnum{
		chosenOrientation = 1,HitsTaken = 2,MusicOn = 3,TiltChosen = 4, StarsCollected = 5, SuperHarry = 6, UnlockAll = 7, FullGameVersion = 8
	}

	public enum LeaderBoardEnum{
		/// <summary>
		/// Each part value is passed to GameStateController.GetRelevantLevels to choose the levels
		/// whose scores are summed.
		/// </summary>
		Overall = 0, Season1Part1=1, Season1Part2=2, Season1Part3=3, Season1Part4=4, Season2Part1=5
	}



	[SerializeField] public enum LevelEnum
	{
	 /// <summary>
	 /// Only Preloader is numbered, so Menu is 2, Level_s01e01 is 4, Level_s01e28 is 31 and
	 /// Level_s02e01 is 32. Inserting or reordering a member renumbers every member after it.
	 /// </summary>
	 Preloader = 1,
     Menu,
     Self,
	 Level_s01e01,
	 Level_s01e02,
	 Level_s01e03,
	 Level_s01e04,
	 Level_s01e05,
	 Level_s01e06,
	 Level_s01e07,
	 Level_s01e08,
	 Level_s01e09,
	 Level_s01e10,
	 Level_s01e11,
	 Level_s01e12,
	 Level_s01e13,
	 Level_s01e14,
	 Level_s01e15,
	 Level_s01e16,
	 Level_s01e17,
	 Level_s01e18,
	 Level_s01e19,
	 Level_s01e20,
	 Level_s01e21,
	 Level_s01e22,
	 Level_s01e23,
	 Level_s01e24,
	 Level_s01e25,
	 Level_s01e26,
	 Level_s01e27,
	 Level_s01e28,
	 Level_s02e01,
	 Level_s02e02,
	 Level_s02e03,
	 Level_s02e04,
	 Level_s02e05,
	 Level_s02e06,
	 Level_s02e07,
	 Level_Graphics,
	 S01Complete,
	 S02Complete,
	 MenuFree,
	 DemoComplete,
	 RestartAsFullGame
	 
	}

}
