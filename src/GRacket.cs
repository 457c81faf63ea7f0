/*
 * Moves the racket with the arrow keys and records the last direction in a static field. It plays
 * the racket's animation on Space and swings it with two iTween rotations.
 */
using UnityEngine;
using System.Collections;

public class GRacket : MonoBehaviour {

    public GameObject racket;
    public float movePower = 0.001f;

    public enum racketState {left, right, up, down, front}

    /// <summary>
    /// Static, so every instance and other classes share one value.
    /// </summary>
    public static racketState rcState;

    void Update() {
        // Plays the Animation on the child named "Racket".
        if (Input.GetKeyDown(KeyCode.Space)) {
            gameObject.transform.FindChild("Racket").GetComponent<Animation>().Play();
        }
    }

    public void BtnClicked_Smash() {
        Hashtable args = new Hashtable();
        args.Add("rotation", new Vector3(0f, 130f, 0f));
        args.Add("time", 0.1f);
        args.Add("looptype", iTween.LoopType.none);
        // iTween calls EndAni by name when the 0.1 s turn to 130 degrees ends; EndAni then turns
        // back to -120 degrees over 0.2 s.
        args.Add("oncomplete", "EndAni");

        iTween.RotateTo(gameObject, args);
    }

    void EndAni() {
        Hashtable args = new Hashtable();
        args.Add("rotation", new Vector3(0f, -120f, 0f));
        args.Add("time", 0.2f);
        args.Add("looptype", iTween.LoopType.none);

        iTween.RotateTo(gameObject, args);
    }

    /// <summary>
    /// Runs once per physics step, and the moves are not scaled by time. The right arrow moves
    /// toward negative x.
    /// </summary>
    void FixedUpdate() {
        float xPos = Input.GetAxis("Horizontal");
        float yPos = Input.GetAxis("Vertical");
        // Reset each step. The checks run in order, so the last held key wins; for example, left
        // with up gives up.
        rcState = racketState.front;
        if (Input.GetKey(KeyCode.LeftArrow)) {
            gameObject.transform.Translate(new Vector3(movePower, 0, 0));
            rcState = racketState.left;
        }
        if (Input.GetKey(KeyCode.RightArrow)) {
            gameObject.transform.Translate(new Vector3(-movePower, 0, 0));
            rcState = racketState.right;
        }
        if (Input.GetKey(KeyCode.UpArrow)) {
            gameObject.transform.Translate(new Vector3(0, movePower, 0));
            rcState = racketState.up;
        }
        if (Input.GetKey(KeyCode.DownArrow)) {
            gameObject.transform.Translate(new Vector3(0, -movePower, 0));
            rcState = racketState.down;
        }
    }
}
