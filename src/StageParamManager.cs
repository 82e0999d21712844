/*
 * Builds the fixed throw tables for Easy, Normal and Hard and hands them out by stage. Initialize
 * must run before SelectParam. Each row is a pattern with a left and a right GunParam, null where
 * that rabbit does not throw, and harder stages use shorter flight times.
 */
using UnityEngine;

using System.Collections.Generic;


public class StageParamManager : SingletonComponent<StageParamManager>
{
	public enum Stage
	{
		Easy, Normal, Hard,
	}

	//-----------------------//

	Dictionary<Stage, StageParam> stageParams;

	//-----------------------//

	public void Initialize()
	{
		// Creates a new dictionary on each call, so calling Initialize again rebuilds the tables
		// instead of failing on duplicate keys.
		this.stageParams = new Dictionary<Stage, StageParam>();
		// For example, the first Easy row makes only the left rabbit throw, to (-1, 1.5, 0) in 1
		// second with no delay.
		this.stageParams.Add(Stage.Easy, new StageParam(new GunParam[][] {
			new GunParam[] { Param(-1.0f, 1.5f, 1.0f, 0.0f), null },
			new GunParam[] { null, Param(1.0f, 1.5f, 1.0f, 0.0f) },
			new GunParam[] { Param(-0.5f, 2.0f, 1.0f, 0.0f), Param(0.5f, 1.0f, 1.0f, 0.0f) },
		}));
		this.stageParams.Add(Stage.Normal, new StageParam(new GunParam[][] {
			new GunParam[] { Param(-0.5f, 2.0f, 0.9f, 0.0f), Param(0.5f, 1.0f, 0.9f, 0.3f) },
			new GunParam[] { Param(0.5f, 2.5f, 0.9f, 0.3f), Param(-0.5f, 1.5f, 0.9f, 0.0f) },
			new GunParam[] { Param(0.0f, 2.0f, 0.8f, 0.0f), Param(0.0f, 1.0f, 0.8f, 0.0f) },
		}));
		this.stageParams.Add(Stage.Hard, new StageParam(new GunParam[][] {
			new GunParam[] { Param(1.0f, 2.5f, 0.7f, 0.0f), Param(-1.0f, 1.0f, 0.7f, 0.2f) },
			new GunParam[] { Param(-1.0f, 3.0f, 0.7f, 0.2f), Param(1.0f, 2.0f, 0.7f, 0.0f) },
			new GunParam[] { Param(0.5f, 1.5f, 0.6f, 0.1f), Param(-0.5f, 3.0f, 0.6f, 0.0f) },
		}));
	}

	static GunParam Param(float x, float y, float flightTime, float delay)
	{
		// All targets lie in the z = 0 plane.
		return new GunParam(new Vector3(x, y, 0f), flightTime, delay);
	}

	//-----------------------//

	public StageParam SelectParam(Stage stage)
	{
		// Throws KeyNotFoundException if Initialize has not filled the table.
		return this.stageParams[stage];
	}
}
