/*
 * Shows page[id] on start, with id taken from the first Open parameter. It also places every list
 * panel one depth above this window's own panel so the lists draw over it.
 */
using UnityEngine;
using System.Collections;

public class SourceWindow : Window {

	public GameObject[] page;
	public GameObject[] list;
	public int id;

	protected override void OnStart () {
		base.OnStart ();
		page[id].SetActive(true);
		int base_depth = GetComponent<UIPanel>().depth;
		int len = list.Length;
		for (int i=0; i<len; i++) {
			list[i].GetComponent<UIPanel>().depth = base_depth+1;
		}
	}

	public override void Open (ArrayList parmas) {
		base.Open (parmas);
		id = (int)parmas[0];
	}

	public override void Open () {
		base.Open ();
	}

	public override bool BeginClose () {
		return base.BeginClose ();
	}

	public override void Close () {
		base.Close ();
	}

}
