/*
 * Drags the camera along world z with vertical pointer motion, between minPositionCamera and an
 * upper bound chosen by the opened location. Past either bound the drag slows along the softStoped
 * curve and is clamped offsetArea beyond it. After release the camera eases back to that bound.
 * Start calls Init with location 1.
 */
using UnityEngine;

public class ScrollingScreenMissionMap : MonoBehaviour
{
	private float factor = 23f;
	private float offsetArea = 2;
	[Header("Нижняя точка, за которую не может зайти камера")]
	public float minPositionCamera = -20f;

	[Header("Верхняя точка, за которую не может зайти камера")]
	public int openedLocation = 1;

	Vector3 lastMousePos = Vector3.zero;
	Vector3 touchDelta = Vector3.zero;

	bool isScrolling = false;
	bool isOutAreaDown = false;
	bool isOutAreaUp = false;
	float timer = 0;

	[Header("Камера для скролинга")]
	public Camera cam;

	public float[] maxPositionCamera;
	private float currentMaxPositionCamera;

	[Header("Кривая для плавной остановки камеры при упирании")]
	public AnimationCurve softStoped;

	private void Start()
	{
		Init(1) ;
	}

    public void Init(int _openedLocation = 1)
	{
		openedLocation = _openedLocation;
		// Locations are 1-based, so location 1 reads maxPositionCamera[0], and 0 or a value past
		// the array length throws.
		currentMaxPositionCamera = maxPositionCamera[openedLocation - 1];
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			isScrolling = true;
			// The drag branch below runs in this same frame with an equal current position, so the
			// first delta is zero.
			lastMousePos = cam.ScreenToViewportPoint(Input.mousePosition);
			touchDelta = Vector2.zero;
		}

		if (Input.GetMouseButtonUp(0))
		{
			isScrolling = false;
			touchDelta = Vector2.zero;
			lastMousePos = Vector2.zero;
		}

		Vector3 currentMousePos = cam.ScreenToViewportPoint(Input.mousePosition);
		float relativeSpeed=0;

		if (isScrolling)
		{
			touchDelta = currentMousePos - lastMousePos;
			lastMousePos = currentMousePos;

			// Dragging up a tenth of the viewport gives 0.1 * 23 = 2.3, which moves the camera 2.3
			// units toward lower z.
			relativeSpeed = touchDelta.y * factor;

			//Если мы вышли за границу опускаемя в  низ то камера плавно останавливается
			if (cam.transform.position.z < minPositionCamera)
			{
				// The overshoot is taken as a fraction of offsetArea: 1 unit past the bound gives
				// 0.5, so the speed is scaled by the curve at 0.5, and timer keeps that fraction
				// for the ease back.
				float delta = Mathf.Abs(cam.transform.position.z - minPositionCamera) / offsetArea;
				relativeSpeed *= softStoped.Evaluate(1 - delta);

				isOutAreaDown = true;
				timer = delta;
			}
			//Если мы вышли за границу поднимаемся вверх, то камера плавно останавливается
			else if (cam.transform.position.z> currentMaxPositionCamera)
			{
				float delta = Mathf.Abs(cam.transform.position.z - currentMaxPositionCamera) / offsetArea;
				relativeSpeed *= softStoped.Evaluate(1 - delta);

				isOutAreaUp = true;
				timer = delta;
			}
			else
			{
				isOutAreaDown = false;
				isOutAreaUp = false;
				timer = 0;
			}

			cam.transform.position -= new Vector3(0, 0, relativeSpeed);

			//Поставет ограниечетница в движении за размеры
			if (cam.transform.position.z < minPositionCamera - offsetArea)
			{
				// The hard limit sits offsetArea past each bound, and x is reset to 0 here.
				cam.transform.position = new Vector3(0, cam.transform.position.y, minPositionCamera - offsetArea);
			}
			if (cam.transform.position.z > currentMaxPositionCamera + offsetArea)
			{
				cam.transform.position = new Vector3(0, cam.transform.position.y, currentMaxPositionCamera + offsetArea);
			}
		}

		if (isOutAreaDown && isScrolling == false)
		{
			// The timer falls by twice deltaTime, so a full overshoot (timer 1) runs out in half a
			// second. The lerp factor is the curve at 1 - timer.
			timer -= Time.deltaTime * offsetArea;
			if (timer <= 0)
			{
				timer = 0;
				isOutAreaDown = false;
			}

			cam.transform.position = Vector3.Lerp(cam.transform.position, new Vector3(0, cam.transform.position.y, minPositionCamera), softStoped.Evaluate(1 - timer));
		}

		if (isOutAreaUp && isScrolling == false)
		{
			timer -= Time.deltaTime * offsetArea;
			if (timer <= 0)
			{
				timer = 0;
				isOutAreaUp = false;
			}

			cam.transform.position = Vector3.Lerp(cam.transform.position, new Vector3(0, cam.transform.position.y, currentMaxPositionCamera), softStoped.Evaluate(1 - timer));
		}
	}
}
