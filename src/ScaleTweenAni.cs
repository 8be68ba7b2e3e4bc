/*
 * On enable, kills this transform's tweens, resets to fromScale, then tweens to toScale over 时间
 * and back over 恢复时间, looping 9999999 times when 循环 is set.
 */
using UnityEngine;
using DG.Tweening;

public class ScaleTweenAni : MonoBehaviour {
	public float 时间 = 1;
	public float 恢复时间 = 0.3f;
	public bool Enable时候播放 = true;
	public bool 循环 = true;

    public Vector3 fromScale;
    public Vector3 toScale;

	private void Awake() {
    }

	private void DoAni() {
		DOTween.Kill(transform);
		transform.localScale = fromScale;
        DOTween.Sequence(transform).Append(transform.DOScale(toScale, 时间)).Append(transform.DOScale(fromScale, 恢复时间)).SetLoops(循环 ? 9999999 : 1).Play().SetAutoKill(true);
	}

	private void OnEnable() {
        if(Enable时候播放) {
			DoAni();
        }
	}

	void Start () {
	}

	void Update () {
	}

}
