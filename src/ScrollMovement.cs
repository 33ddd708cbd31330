/*
 * Scrolls the level-select view sideways with a one-finger drag while the level panel is hidden. A
 * drag only scrolls if the touch did not begin on a 2D collider. On start, saved preferences
 * decide whether the view sits at the left edge or moves to the next unbeaten level. Two
 * coroutines animate the view toward the start or toward a level, and starting one stops the
 * other. The back button shows only when the view is right of x 155.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrollMovement : MonoBehaviour
{
    Vector2 startTouchPosition;
    float directionPosX;
    private float minContraintsX = -615;
    private float maxContraintsX = 15300;
    bool hitting;
    private float SPEED = 20;
    private int level;
    private GameObject focusOnLevel;
    private Coroutine MoveToLevel;
    private Coroutine MoveToStart;
    private int start;
    public GameObject backButton;
    public GameObject resetButton;
    private float offBackButton = -250;
    private GameObject levelPanel;
    private AudioSource myAudio;


    void Awake()
    {
        levelPanel = GameObject.Find("LevelPanel").gameObject;
        myAudio = GetComponent<AudioSource>();
        hitting = false;
    }
    void Start()
    {
        // A StartOrNot of 0 places the view at the left edge; any other value moves it to the
        // level.
        start = PlayerPrefs.GetInt("StartOrNot", 0);
        level = PlayerPrefs.GetInt("LevelBeat", 0);
        // LevelBeat holds the last level beaten, so adding 1 names the next one; for example, 4
        // beaten looks up the object named "5".
        level++;
        focusOnLevel = GameObject.Find(level.ToString());

        if (start == 0)
        {
            transform.position = new Vector3(minContraintsX, transform.position.y, transform.position.z);
        }
        else
        {
            MoveCameraToLevel();
        }
    }

    void Update()
    {
        // Dragging is ignored while the level panel is open.
        if (levelPanel.activeSelf == false)
        {
            if (Input.touchCount > 0)
            {
            Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)
                {

                    // A raycast with zero direction works as a point test at the touch position.
                    RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero);

                    if (hit.collider == null)
                    { startTouchPosition = touch.position; hitting = false; }
                    else if (hit.collider != null)
                    { hitting = true; }

                }

                // Speed scales with the distance from the touch start. For example, a 30-pixel
                // drag gives 600 units per second, about 10 units per frame at 60 fps. Direction
                // updates only in the Moved phase, so a finger held still keeps scrolling the last
                // way.
                if (hitting == false)
                {

                    if(touch.phase == TouchPhase.Moved)
                    {
                        directionPosX = touch.position.x - startTouchPosition.x;
                    }

                    
                    if (directionPosX < 0)
                    { MoveCameraLeft(Mathf.Abs(touch.position.x - startTouchPosition.x) * SPEED); }
                    else
                    {
                        MoveCameraRight(Mathf.Abs(touch.position.x - startTouchPosition.x) * SPEED);
                    }

                }

                if (Input.touchCount == 2)
                {
                    Touch touch1 = Input.GetTouch(1);
                    // A second finger going down repeats the collider check and resets the drag
                    // origin.
                    if (touch1.phase == TouchPhase.Began)
                    {
                        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch1.position), Vector2.zero);

                        if (hit.collider == null)
                        { startTouchPosition = touch.position; hitting = false; }
                        else if (hit.collider != null)
                        { hitting = true; }
                    }
                }
            }
        }

        // The back button is hidden near the left end of the scroll range.
        if (transform.position.x <= 155f)
        { OnOffButtons(0); }
        else
        { OnOffButtons(1); }
    }

    void MoveCameraLeft(float speed)
    {
        if (gameObject.transform.position.x > minContraintsX)
        {
            transform.Translate(Vector2.left * speed * Time.deltaTime);
        }
        
    }

    void MoveCameraRight(float speed)
    {
        if (gameObject.transform.position.x < maxContraintsX)
        {
            transform.Translate(Vector2.right * speed * Time.deltaTime);
        }
        
    }

    public void MoveCameraToStart()
    {
        myAudio.Play();
        if (MoveToLevel != null)
        {StopCoroutine(MoveToLevel);}
        // Only the x of the target is used, so the view slides left until it passes -615.
        MoveToStart = StartCoroutine(smooth_moveLeft(new Vector3(minContraintsX, 0, 0), 15));
    }

    public void MoveCameraToLevel()
    {

        myAudio.Play();

        if (MoveToStart != null)
        {StopCoroutine(MoveToStart);}

        // Levels above 2 jump straight to that level's x; levels 1 and 2 slide right to x 800.
        if (level > 2)
        {
            transform.position = new Vector3(focusOnLevel.gameObject.transform.position.x, transform.position.y, transform.position.z);
        }
        else
        {
            MoveToLevel = StartCoroutine(smooth_moveRight(new Vector3(800, 0, 0), 15)); 
        }
    }

    void OnOffButtons(int turnIt)
    {
        // 0 hides the back button; any other value shows it.
        if (turnIt == 0)
        { backButton.SetActive(false); }
        else 
        { backButton.SetActive(true); }
    }

    IEnumerator smooth_moveRight(Vector3 direction, float speed)
    {
        float startime = Time.time;
        Vector3 start_pos = transform.position;
        Vector3 end_pos = direction;
        // Lerp clamps its factor, so with speed 15 the step rises to full within 1/15 second.
        // After that it moves 15 units per frame until x passes the target.
        while (transform.position.x <= end_pos.x)
        {
            float move = Mathf.Lerp(0, 1, (Time.time - startime) * speed);
            transform.position += Vector3.right * speed * move;
            yield return null;
        }

    }

    IEnumerator smooth_moveLeft(Vector3 direction, float speed)
    {
        float startime = Time.time;
        Vector3 start_pos = transform.position;
        Vector3 end_pos = direction;
        // This mirrors smooth_moveRight, stepping left until x drops below the target.
        while (transform.position.x >= end_pos.x)
        {
            float move = Mathf.Lerp(0, 1, (Time.time - startime) * speed);
            transform.position += Vector3.left * speed * move;
            yield return null;
        }
    }

}
