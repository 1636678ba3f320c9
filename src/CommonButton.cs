/*
 * Tracks tap and press state and, inside a clipped panel, turns its BoxCollider off while its y
 * position lies outside the panel's visible band. Start finds the panel and computes the band
 * once. Each Update adds to the press time and re-checks the band. A tap stays set until ResetTap
 * clears it.
 */
using UnityEngine;

public class CommonButton : MonoBehaviour {
  // public method

  public bool isTap { get { return m_IsTap; } }
  public bool isPressed { get { return m_IsPressed; } }
  public float pressedTime { get { return m_PressedTime; } }
  public bool isColliEnable {
    get { return m_IsColliEnable; }
    set { m_IsColliEnable = value; }
  }

  //public member

  public UIPanel m_ScrollPanel;

  // protected method

  protected virtual void Awake() {
    m_IsTap = false;
    m_IsPressed = false;
    m_PressedTime = 0.0f;
    m_IsColliEnable = true;
  }

  protected void Start() {
    m_Collider = GetComponent<BoxCollider>();
    // Only when no panel is assigned, walks up the parents and takes the nearest panel whose
    // clipping is not None.
    if (m_ScrollPanel == null) {
      Transform parentTransform = this.transform.parent;
      while (parentTransform != null) {
        UIPanel parentPanel = parentTransform.GetComponent<UIPanel>();
        if (parentPanel != null) {
          if (parentPanel.clipping != UIDrawCall.Clipping.None) {
            m_ScrollPanel = parentPanel;
            break;
          }
        }
        parentTransform = parentTransform.parent;
      }
    }
    if (m_ScrollPanel) {
      // The band is computed once here, so later changes to clipRange are not picked up. For
      // example, clipRange y 0 and w 400 give a band from -200 to 200.
      m_ColliEnableYTop = (m_ScrollPanel.clipRange.w / 2.0f) + m_ScrollPanel.clipRange.y;
      m_ColliEnableYBottm = (-m_ScrollPanel.clipRange.w / 2.0f) + m_ScrollPanel.clipRange.y;
    }
  }

  protected virtual void OnClick() {
    m_IsTap = true;
  }

  public void ResetTap() {
    m_IsTap = false;
  }

  void Update() {
    if (m_IsPressed) {
      m_PressedTime += Time.deltaTime;
    }

    _UpdateButtonEnable();
  }

  void OnPress(bool isDown) {
    if (isDown) {
      m_IsPressed = true;
    } else {
      m_IsPressed = false;
      m_PressedTime = 0.0f;
    }
  }

  protected void _UpdateButtonEnable() {
    // Without a clipping panel the collider is left as it is, and isColliEnable has no effect.
    if (m_ScrollPanel != null) {
      if (m_IsColliEnable) {
        Vector3 vPos = _GetScreenPosition(transform);
        if (vPos.y > m_ColliEnableYTop || vPos.y < m_ColliEnableYBottm) {
          m_Collider.enabled = false;
        } else {
          m_Collider.enabled = true;
        }
      } else {
        m_Collider.enabled = false;
      }
    }
  }

  protected Vector3 _GetScreenPosition(Transform _transform) {
    // Sums only local positions up to the root, so the scale and rotation of ancestors are not
    // applied.
    Vector3 vPos = _transform.localPosition;
    Transform parentTransform = _transform.parent;
    while (parentTransform != null) {
      vPos += parentTransform.localPosition;
      parentTransform = parentTransform.parent;
    }
    return vPos;
  }

  protected bool  m_IsTap;
  protected bool m_IsPressed;
  protected float m_PressedTime;
  protected BoxCollider m_Collider;
  protected bool m_IsColliEnable;
  protected float m_ColliEnableYTop;
  protected float m_ColliEnableYBottm;
}
