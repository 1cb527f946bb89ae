/*
 * Adds path lookups over a parsed XML tree of Hashtables and ArrayLists, where a path such as
 * "a>b>0>c" alternates keys and list indices.
 */
using UnityEngine;
using System.Collections;

public class XMLNode : Hashtable
{
    public XMLNode()
    {
    }

    public XMLNodeList GetNodeList(string path)
    {
        return (XMLNodeList)GetObject(path);
    }
	
	public XMLNode GetNode(string path)
    {
        return (XMLNode)GetObject(path);
    }
	
	public string GetValue(string path)
	{
        return GetObject(path) as string;
	}
	
	private object GetObject(string path)
    {
        string[] parts = path.Split(">"[0]);
		XMLNode node = this;
		XMLNodeList list = null;
		bool inanode = false;
		
		for(int i = 0; i < parts.Length; i++)
		{
			object obj;
			if (inanode)
			{
				obj = node = (XMLNode)list[int.Parse(parts[i])];
				inanode = false;
			}
			else
			{
				obj = node[parts[i]];
				// An ArrayList value makes the next part an index. A non-list value ends the walk
				// early and logs if parts remain.
				if (obj is ArrayList)
				{
					list = (XMLNodeList)obj;
					inanode = true;
				}
				else
				{
					if (i != parts.Length - 1)
					{
						string failedpath = string.Empty;
						for(int j = 0; j <= i; j++) failedpath = failedpath + ">" + parts[j];
						ZedLogger.Log("xml path search truncated. Wanted: "+path+" got: "+failedpath);
					}
					return obj;
				}
			}
		}
		
		// A path ending on a list returns the list itself.
		if (inanode)
			return list;
		
        return node;
    }
}

public class XMLNodeList : ArrayList
{
    public XMLNodeList()
    {

    }
}
