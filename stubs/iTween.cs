// Stand-in for the iTween plug-in: Hash, and AudioTo as a volume fade run by a component on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	float from, start;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void AudioTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.from = ((AudioSource)args["audiosource"]).volume;
		tween.start = Time.time;
	}

	void Update ()
	{
		float f = Math.Min (1, (Time.time - start) / Convert.ToSingle (args["time"]));
		((AudioSource)args["audiosource"]).volume = from + (Convert.ToSingle (args["volume"]) - from) * f;
		if (f < 1)
			return;
		Destroy (this);
		if (args.ContainsKey ("oncomplete"))
			gameObject.SendMessage ((string)args["oncomplete"], args["oncompleteparams"]);
	}
}
