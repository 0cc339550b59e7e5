/*
 * Briefly shows how much the shared score changed, then puts back the label's original text after
 * a delay. Awake caches the label and its starting text, Start subscribes to the score's change
 * event, and OnDestroy unsubscribes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Displays a label with the amount the score changed by
/// </summary>
public class ScoreDeltaLabel : MonoBehaviour
{

    [SerializeField]
    private float _delay = 1.5f;
    [SerializeField]
    private string _suffix = string.Empty;
    [SerializeField]
    private string _prefix = "+";

    private Score _score;
    private UILabel _label;
    private float _currentScore;
    private string _initialText;

    private void Awake()
    {
        _label = GetComponent<UILabel>();
        _initialText = _label.text;
    }

    private void Start()
    {
        _score = Score.instance;
        _currentScore = _score.Value;
        _score.ScoreChanged += OnScoreChanged;
    }

    private void OnDestroy()
    {
        _score.ScoreChanged -= OnScoreChanged;
    }

    private void OnScoreChanged(float score)
    {
        /// stop and reset previous coroutine
        StopAllCoroutines();

        // The delta is truncated toward zero, so going from 10 to 12.7 shows +2; a drop from 10 to
        // 7 shows +-3 with the default prefix.
        _label.text = _prefix + ((int)(score - _currentScore)) + _suffix;
        _currentScore = score;
        /// schedule text reset
        StartCoroutine(WaitAndReturnText());
    }

    private IEnumerator WaitAndReturnText()
    {
        yield return new WaitForSeconds(_delay);
        _label.text = _initialText;
    }
}
