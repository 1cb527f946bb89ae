/*
 * Parses JSON text into nested Hashtables and ArrayLists in one pass over its characters, and
 * keeps every scalar as a string. Quoted text and bare tokens build up in s. A colon turns s into
 * the pending label, and a comma or closing bracket stores s under that label or appends it to the
 * current array. Each opening brace or bracket pushes the enclosing container onto a stack, and
 * the matching close pops it so parsing resumes there.
 */
using System.Collections;
using UnityEngine;

public class JSON : MonoBehaviour
{

	public JSON()
	{
	}
	
	public static Hashtable ParseJSON(string json)
	{
		Hashtable obj = new Hashtable();
		ArrayList stack = new ArrayList();
		ArrayList array = new ArrayList();
		
		char quote = "\""[0];
		bool inquotes = false;
		bool endquote = false;
		
		string s="";
		string label = "";
		
		bool expect_array_value = false;
		
		// Skips the first and last characters, so an outer {...} is never pushed and its members
		// go straight into obj.
		for (int i=1;i<json.Length-1;i++)
		{	
			char c=json[i];
			
			if (c==quote)			
			{
				if (inquotes==true)
				{
					inquotes = false;
					endquote = true;
				}
				else
				{
					inquotes = true;
					s="";
				}
				
				continue;
			}
			
			if (inquotes)
			{
				s+=c;
			}
			else
			{
				if (c=="{"[0])
				{
					if (expect_array_value)
					{
						obj = new Hashtable();
						
						array.Add(obj);
						stack.Add(array);
						
						expect_array_value = false;
					}
					else
					{
						obj[label] = new Hashtable();
						stack.Add(obj);
					
						obj = (Hashtable)obj[label];
						
						label = string.Empty;
					}
				}
				else	if (c=="["[0])
				{
					if (expect_array_value)
					{
						array.Add(new ArrayList());
						stack.Add(array);
						
						array = (ArrayList)array[array.Count-1];
					}
					else
					{
						array = new ArrayList();
						stack.Add(obj);
						
						obj[label] = array;
						label = string.Empty;
					}
					expect_array_value = true;
				}
				else if (c=="]"[0] || c=="}"[0])
				{	
					
					// endquote lets an empty quoted string "" still be stored even though s is
					// empty.
					if (endquote==true || s!=string.Empty)
					{
						if (expect_array_value)
						{
							array.Add(s);
						}
						else
						{
							obj[label] = s;
							label = string.Empty;
						}
						endquote=false;
						s=string.Empty;
					}
					
					object top = stack[stack.Count-1];
					stack.RemoveAt(stack.Count - 1);
					
					if (top is Hashtable) 
					{
						obj = (Hashtable) top;
						expect_array_value = false;
					}
					else 
					{
						array = (ArrayList) top;
						expect_array_value = true;
					}			
				}
				else if (c==":"[0])
				{
					label = s;
					endquote=false;
					s=string.Empty;
				}
				else if (c==","[0])
				{
					if (endquote==true || s!=string.Empty)
					{
						if (expect_array_value)
						{
							array.Add(s);
						}
						else
						{
							obj[label] = s;
							label = string.Empty;
						}
						endquote=false;
						s=string.Empty;
					}
				}
				else if (!char.IsWhiteSpace(c))
				{
					s+=c;
				}
			}
		}
		
		// Stores a final value that no comma or close followed.
		if (endquote==true || s!=string.Empty ) 
		{
			if (expect_array_value)
			{
				array.Add(s);
			}
			else
			{
				obj[label] = s;
				label = string.Empty;
			}
			endquote=false;
		}
		
		return obj;
	}
}
