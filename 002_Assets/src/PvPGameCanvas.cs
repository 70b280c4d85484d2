using System.Collections.Generic;
using GetOverIt.Character;
using UnityEngine;

/// <summary>
/// Overlay of a race that shows each character's nickname in a MessageView label following it.
/// A character gets one label, made from the template the first time it is named.
/// </summary>
public class PvPGameCanvas : MonoBehaviour
{
    [SerializeField] private MessageView _nickNameTemplate;

    private readonly Dictionary<Transform, MessageView> _labels = new Dictionary<Transform, MessageView>();

    private Canvas _canvas;

    private Camera _camera;

    public void Initialize(Camera gameCamera)
    {
        _camera = gameCamera;
        _canvas = GetComponent<Canvas>();
        _nickNameTemplate.gameObject.SetActive(false);
    }

    public void AddPlayerNickName(Transform player, string nickName)
    {
        MessageView label;
        if (!_labels.TryGetValue(player, out label))
        {
            label = Instantiate(_nickNameTemplate, _nickNameTemplate.transform.parent);
            label.gameObject.SetActive(true);
            label.Initialize(_canvas, _camera);
            _labels.Add(player, label);
        }

        label.UpdateView(player, nickName);
    }
}
