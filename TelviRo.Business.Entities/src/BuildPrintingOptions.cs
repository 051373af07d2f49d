/*
 * Pairs one build of any type with a Boolean Print flag.
 */
using System;

namespace TelviRo.Business.Entities
{
	public class BuildPrintingOptions<T>
	{
		public Boolean Print { get; set; }
		public T Build { get; set; }
	}
}
