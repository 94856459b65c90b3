/*
 * Holds one outgoing value prepared by a factory: the key and value to send, plus an error and an
 * implemented flag that GetOutgoingFields uses to route it. A field is valid exactly when its
 * error is null or empty; NotImplemented and SetError change this instance and return it so calls
 * can be chained.
 */
namespace ExcelConnector.Models.Issues.Fields
{
	public class PreparedField
	{
		private string key;
		private object value;
		private string error;

		/// <summary>
		/// Defaults to true, so only an explicit NotImplemented call marks a field as unsupported.
		/// </summary>
		private bool isImplemented = true;

		public string Key { get => key; set => key = value; }
		public object Value { get => value; set => this.value = value; }
		public string Error { get => error; set => error = value; }
		public bool IsImplemented { get => isImplemented; set => isImplemented = value; }

		public PreparedField(string key)
		{
			this.key = key;
		}

		public PreparedField(string key, object value)
        {
            this.key = key;
            this.value = value;
		}

		public bool IsValid()
		{
			return string.IsNullOrEmpty(error);
		}

		public PreparedField NotImplemented()
		{
			isImplemented = false;
			return this;
		}

		public PreparedField SetError(string error)
		{
			this.error = error;
			return this;
		}
	}
}
