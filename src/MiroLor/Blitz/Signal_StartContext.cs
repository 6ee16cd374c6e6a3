/*
 * Declares a data-free Signal subtype, identified only by its type.
 */
using UnityEngine;
using MiroLor;

namespace MiroLor.Blitz
{
	public class Signal_StartContext : Signal
	{

        public Signal_StartContext()
		{
		}

	}

}
