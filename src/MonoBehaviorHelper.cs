/*
 * Hands subclasses the scene's GameManager, Player and CanvasManager through properties, finding
 * each by type on first use and caching it; MoveForward reads player this way.
 */
using UnityEngine;

public class MonoBehaviorHelper : MonoBehaviour {

    private GameManager _gameManager;
    private Player _player;
    private CanvasManager _canvasManager;
    

    public GameManager gameManager
    {
        get
        {
            // A null cache, including one holding a destroyed object, triggers a fresh scene
            // search, so a missing object is searched for again on every access.
            if (_gameManager == null)
            {
                _gameManager = GameObject.FindObjectOfType<GameManager>();
            }
            return _gameManager;
        }
    }
    public Player player {
        get {
            if (_player == null)
            {
                _player = GameObject.FindObjectOfType<Player>();
            }
            return _player;
        }
    }
    public CanvasManager canvasManager{
        get {
            if (_canvasManager == null)
            { 
                _canvasManager = GameObject.FindObjectOfType<CanvasManager>();
            }
            return _canvasManager;
        }
    }
}
