/*
 * Previews throw trajectories. It sets up the stage parameters as a game session would, and
 * whenever the inspector index changes, it rebuilds marker objects along the predicted left and
 * right throws.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;


public class ThrowSimulator : MonoBehaviour {
	[SerializeField] Color fromColor = Color.white;
	[SerializeField] Color[] toColors;
	[SerializeField] GunController gunController;
	[SerializeField] RabbitController rabbitController;
	
	[SerializeField] StageParamManager.Stage stage;
	[SerializeField] int index;
	[SerializeField] GameObject pointerOrigin;
	
	StageParam stageParam;

	Dictionary<string, List<GameObject>> pointers;

	int buff_index;
	
	int max = 20;
	
	
	//-----------------------//

	void Start()
	{
		SingletonComponent<NotificationCenter>.Instance.Initialize();
		SingletonComponent<StageParamManager>.Instance.Initialize();

		this.gunController.Initialize(null, false);

		this.stageParam = SingletonComponent<StageParamManager>.Instance.SelectParam(this.stage);
		this.gunController.StartStage(false, this.stageParam, null);

		this.pointers = new Dictionary<string, List<GameObject>>();

	}
	//-----------------------//
	
	void Update()
	{
		// buff_index starts at 0, so an index of 0 triggers no preview. With no stage parameter,
		// the index stays unrecorded and the check repeats the next frame.
		if(this.buff_index != this.index){
			if(this.stageParam == null){ return;}
			this.stageParam.SetIndex(this.index);
			
			this.gunController.ResetGuns();
			this.UpdatePointers();
				
			this.buff_index = this.index;
		}
	}


	//-----------------------//

	void UpdatePointers()
	{
		// Destroys every marker from the previous preview before new ones are drawn.
		foreach(var p in this.pointers){
			for(int i = p.Value.Count - 1; i >= 0; i--)
			{
				Destroy(p.Value[i].gameObject);
			}
			p.Value.Clear();
		}

		this.UpdatePointer(Rabbit.Spot.left);
		this.UpdatePointer(Rabbit.Spot.right);
	}


	void UpdatePointer(Rabbit.Spot spot)
	{
		var param = this.stageParam.Select(spot);
		// A spot without a parameter at this index gets no markers.
		if(param == null){
			return;
		}

		float step = 0.1f;

		Vector3 origin = this.rabbitController.GetThrowOrigin(spot);
		float delay = param.delay;
		Color toColor = this.toColors[0];

		var force = param.CalcForce(origin);
		string name = spot.ToString();
		if(!this.pointers.ContainsKey(name)){
			this.pointers.Add(name, new List<GameObject>());	
		}


		for(int i = 0; i < this.max; i++){
			var pointer = (Instantiate(this.pointerOrigin) as GameObject);
			pointer.transform.parent = this.transform;
			pointer.collider.enabled = false;
			
			// Giving each marker its own material copy lets it take its own colour without tinting
			// the shared asset.
			pointer.renderer.sharedMaterial = new Material(pointer.renderer.sharedMaterial);
			// The colour runs from fromColor toward toColors[0] by i / 20.
			pointer.renderer.sharedMaterial.color = Color.Lerp(this.fromColor, toColor, (float)i / this.max);
			
			// Markers sit at throw times 0, 0.1, and so on up to 1.9 s.
			pointer.transform.position = MyUtil.Physics.CalcThrowUpPosition(origin, force, i * step);
			
			this.pointers[name].Add(pointer);
		}
	}
	
	//-----------------------//
	


	//-----------------------//

	Vector3 TryGetByIndex(Vector3[] array, int index)
	{
		// Clamps to the last element, so index 5 on a 3-element array returns element 2. The array
		// must not be empty.
		return array.Length <= index ? array[array.Length - 1] : array[index];
	}
	
	//-----------------------//
}
