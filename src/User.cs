/*
 * Holds a user's id, name, image file path and URL in public mutable fields.
 */
using System;

namespace FelicaSample
{
	public class User
	{
		public long id;
		public string name;
		public string imageFile;
		public string url;
		public User(long id, string name, string imageFile, string url)
		{
			this.id = id;
			this.name = name;
			this.imageFile = imageFile;
			this.url = url;
		}
	}
}
