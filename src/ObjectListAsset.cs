/*
 * Indexes the assigned objects by lower-cased name when enabled, skipping null entries, so
 * GetObject can find them without regard to case.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class ObjectListAsset : ScriptableObject {
	
	public UnityEngine.Object[]		objects;
	private List<NamedObject>		list;
				
	
	void OnEnable() 
	{
		if (objects != null) {
			list = objects
				.Where(o => o != null)
				.Select(o => new NamedObject { name = o.name.ToLower(), obj = o }).ToList();
		}
		else {
			list = null;
		}
	}	

	public T GetObject<T>(string name) where T : UnityEngine.Object {
		T result = default(T);
		string sName = name.ToLower();
		
		// With duplicate names the first entry wins; a match of another type yields null through
		// the as cast.
		NamedObject match = list.Where(no => no.name == sName).FirstOrDefault();
		if (match != null) result = match.obj as T;
		
		return result;
	}

	public UnityEngine.Object GetObject(string name) {
		return GetObject<UnityEngine.Object>(name);
	}

	private class NamedObject {
		public string			name;
		public UnityEngine.Object obj;
	}

}
