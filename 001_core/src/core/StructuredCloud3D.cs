/*
 * Stores rows of Vertex3D as an ArrayList of ArrayLists; createXY sets X and Y from column and row
 * indices, while shrink drops rows of at most one vertex and trims longer rows to a shared length.
 */
using System;
using System.Collections;

namespace Core
{
	public class StructuredCloud3D
	{
		public StructuredCloud3D()
		{
			r = new System.Collections.ArrayList();
		}

		public void createXY(float dxstep, float dystep)
		{
			for(int c = 0; c < r.Count; c++)
			{
				// X counts down per row, e.g. three vertices with step 1 get X of 3, 2, 1.
				for(int v = 0; v < ((ArrayList)r[c]).Count; v++)
				{
					((Vertex3D)((ArrayList)r[c])[v]).X = ((ArrayList)r[c]).Count * dxstep - v * dxstep;
					((Vertex3D)((ArrayList)r[c])[v]).Y = c * dystep * 2;
				}
			}
		}

		public void shrink()
		{
			if(r.Count < 2)
				return;
			int most = ((ArrayList)r[0]).Count;
			if(most < 2)
				most = ((ArrayList)r[1]).Count;
			if(most < 2 && r.Count > 2)
				most = ((ArrayList)r[2]).Count;
			
			System.Collections.ArrayList arr = new System.Collections.ArrayList();

			for(int c = 0; c < r.Count; c++)
			{
				// A shorter row lowers the target only above half of it: from 10, a row of 6 sets
				// 6, one of 4 does not.
				if(((ArrayList)r[c]).Count < most && ((ArrayList)r[c]).Count > most / 2)
				{
					most = ((ArrayList)r[c]).Count;
				}
				if(((ArrayList)r[c]).Count <= 1)
				{
					arr.Add(c);
				}
			}	

			// Removing from the highest index keeps earlier stored indices valid.
			for(int c = arr.Count - 1; c >= 0; c--)
			{
				r.RemoveAt((int)arr[c]);
			}
			for(int c = 0; c < r.Count; c++)
			{
				if(((ArrayList)r[c]).Count > most)
					((ArrayList)r[c]).RemoveRange(most, ((ArrayList)r[c]).Count - most);
			}
		}

		public ArrayList r;
	}
}
