// Stand-in for the EZ GUI sprite and menu plug-in (not its code): sprites that keep the name of
// the animation they play, text labels, panels, a panel manager that keeps the panel brought in,
// and buttons. Nothing is drawn or animated.
using UnityEngine;

public class TextureAnim {
	public string name;
}

public class PackedSprite : MonoBehaviour {
	public TextureAnim[] textureAnimations = new TextureAnim[0];
	string playing;

	// The name of the animation playing now; null when stopped.
	public string CurrentAnim {
		get { return playing; }
	}

	public void PlayAnim(int index) {
		if (index >= 0 && index < textureAnimations.Length)
			playing = textureAnimations[index].name;
	}

	public void PlayAnim(string anim) {
		playing = anim;
	}

	public void StopAnim() {
		playing = null;
	}

	public bool IsAnimating() {
		return playing != null;
	}
}

public class SpriteText : MonoBehaviour {
	public string Text;
}

public class UIPanelBase : MonoBehaviour {
}

public class UIPanel : UIPanelBase {
}

public class UIPanelManager : MonoBehaviour {
	public enum MENU_DIRECTION { Forwards, Backwards, MENU_UP, MENU_DOWN }

	UIPanelBase current;

	public UIPanelBase CurrentPanel {
		get { return current; }
	}

	public void BringIn(UIPanelBase panel, MENU_DIRECTION direction = MENU_DIRECTION.Forwards) {
		current = panel;
	}

	// Brings in the panel of that name under this manager.
	public void BringIn(string panelName, MENU_DIRECTION direction = MENU_DIRECTION.Forwards) {
		foreach (UIPanelBase panel in GetComponentsInChildren<UIPanelBase>())
			if (panel.name == panelName) {
				BringIn(panel, direction);
				return;
			}
	}

	public void Dismiss(MENU_DIRECTION direction = MENU_DIRECTION.Backwards) {
		current = null;
	}
}

public class UIButton : MonoBehaviour {
	public enum CONTROL_STATE { NORMAL, ACTIVE, DISABLED }

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	CONTROL_STATE state;

	public CONTROL_STATE controlState {
		get { return state; }
	}

	public void SetControlState(CONTROL_STATE s) {
		state = s;
	}

	// Host side: a tap on the button. A disabled button takes no taps.
	public void Press() {
		if (state == CONTROL_STATE.DISABLED)
			return;
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.gameObject.SendMessage(methodToInvoke);
		OnPress();
	}

	protected virtual void OnPress() {
	}
}

public class UIActionBtn : UIButton {
}

public class UIBtnChangePanel : UIButton {
	public string panel;

	// Brings in the panel on the manager above this button, else the scene's.
	protected override void OnPress() {
		UIPanelManager manager = null;
		for (Transform t = transform; t != null && manager == null; t = t.parent)
			manager = t.GetComponent<UIPanelManager>();
		if (manager == null)
			manager = (UIPanelManager)FindObjectOfType(typeof(UIPanelManager));
		manager.BringIn(panel);
	}
}

public class UIBtnLoadScene : UIButton {
	public string scene;

	protected virtual void Awake() {
	}

	protected override void OnPress() {
		Application.LoadLevel(scene);
	}
}
