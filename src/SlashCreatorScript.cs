/*
 * Draws a slash guide that crosses this object's box collider on a diagonal. FigureOutMinMax, or
 * the private FigureOutMinMaxPlease, which also sets trial mode, turns the collider's offset into
 * a world point. It builds bounds from the collider's stored size plus half a unit of padding on
 * each side. RandomizeStartPosition then picks a corner-to-corner path, and CreateSlashGuide
 * spawns the guide and a dust effect as children. Update moves the guide toward the end until it
 * arrives.
 */
using UnityEngine;

public class SlashCreatorScript : MonoBehaviour
{
    public GameObject slashGuide;
    GameObject guider;
    public GameObject bloodyDust;
    GameObject bloodDust;
    private BoxCollider2D myCollider;
    private Vector2 startPosition;
    private Vector2 endPosition;
    private float minX;
    private float maxX;
    private float minY;
    private float maxY;
    /// <summary>
    /// Set once the guide is spawned, so later bound recalculations never spawn a second guide.
    /// </summary>
    private bool sacrificed;
    private int randomizeWhat;
    /// <summary>
    /// Gates Update: nothing moves until CreateSlashGuide has produced a guider.
    /// </summary>
    private bool moveIt;
    /// <summary>
    /// When true, the finished slash only stops moving; when false, the whole object is destroyed.
    /// </summary>
    private bool trial;
    // Start is called before the first frame update
    void Start()
    {
        trial = false;
        sacrificed = false;
        moveIt = false;
        myCollider = GetComponent<BoxCollider2D>();
     
      
    }

    // Update is called once per frame
    void Update()
    {
        if (moveIt == true)
        {
            MoveSlashGuide();
        }
    }


   
    public void FigureOutMinMax()
    {   
        Vector2 size = myCollider.size;
        Vector2 point = myCollider.offset;
        Debug.Log(point);
        Vector2 worldPoint = transform.TransformPoint(point);
        Debug.Log(worldPoint);
        // With a world point of (0,0) and size (2,1): maxY 1.0, minY -1.0, maxX 1.5, minX -1.5.
        maxY = worldPoint.y + size.y / 2 + 0.5f;
        minY = worldPoint.y - size.y / 2 -0.5f;
        maxX = worldPoint.x + size.x / 2 + 0.5f;
        minX = worldPoint.x -size.x / 2 - 0.5f;
        RandomizeStartPosition();
    }

    private void FigureOutMinMaxPlease()
    {
        trial = true;
        Vector2 size = myCollider.size;
        Vector2 point = myCollider.offset;
        Debug.Log(point);
        Vector2 worldPoint = transform.TransformPoint(point);
        Debug.Log(worldPoint);
        maxY = worldPoint.y + size.y / 2 + 0.5f;
        minY = worldPoint.y - size.y / 2 - 0.5f;
        maxX = worldPoint.x + size.x / 2 + 0.5f;
        minX = worldPoint.x - size.x / 2 - 0.5f;
        RandomizeStartPosition();
    }

    private void RandomizeStartPosition()
    {
        // The integer overload excludes the upper bound, so this yields 0 to 3, one value per
        // diagonal.
        randomizeWhat = Random.Range(0, 4);
        if (randomizeWhat == 0)
        {
            startPosition = new Vector2(maxX, minY);
            endPosition = new Vector2(minX, maxY);
        }
        else if (randomizeWhat == 1)
        {
            startPosition = new Vector2(minX, maxY);
            endPosition = new Vector2(maxX, minY);
        }
        else if(randomizeWhat == 2)
        {
            startPosition = new Vector2(maxX, maxY);
            endPosition = new Vector2(minX, minY);
        }
        else if(randomizeWhat == 3)
        {
            startPosition = new Vector2(minX, minY);
            endPosition = new Vector2(maxX, maxY);
        }
        Debug.Log(startPosition + " / " + endPosition);
        CreateSlashGuide();
    }

    private void CreateSlashGuide()
    {
        if(sacrificed == false)
        {
            // Parented to this object, so the guide and dust are removed along with it.
            guider = Instantiate(slashGuide, startPosition, transform.rotation, transform);
            bloodDust = Instantiate(bloodyDust, transform.TransformPoint(myCollider.offset), transform.rotation, transform);
            Debug.Log("GuiderPos: " + guider.transform.position);
            sacrificed = true;
            moveIt = true;
        }
    }
    private void MoveSlashGuide()
    {
        // MoveTowards returns the target exactly once it is within one step, so this comparison is
        // eventually reached; the step is 0.25 units per frame, tied to frame rate.
        if(new Vector2(guider.transform.position.x, guider.transform.position.y) != endPosition)
        {
            guider.transform.position = Vector2.MoveTowards(guider.transform.position, endPosition, 0.25f);
        } else if(trial == true)
        {
            moveIt = false;
        }else
        {
            // Runs every frame after arrival until the delayed destroy happens one second later.
            Destroy(this.gameObject, 1);
        }
    }


}
