// Stand-in for Parse remote config: reads key=value lines from ParseConfig.txt in the working directory; a missing file faults the task like an unreachable server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace Parse {
	public class ParseConfig {
		private readonly Dictionary<string, string> values;

		private ParseConfig(Dictionary<string, string> values) {
			this.values = values;
		}

		// Lines without '=' are skipped; a later key wins.
		public static Task<ParseConfig> GetAsync() {
			TaskCompletionSource<ParseConfig> tcs = new TaskCompletionSource<ParseConfig>();
			try {
				Dictionary<string, string> values = new Dictionary<string, string>();
				foreach (string raw in File.ReadAllLines("ParseConfig.txt")) {
					string line = raw.Trim();
					int eq = line.IndexOf('=');
					if (eq < 0) {
						continue;
					}
					values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
				tcs.SetResult(new ParseConfig(values));
			} catch (Exception e) {
				tcs.SetException(e);
			}
			return tcs.Task;
		}

		public T Get<T>(string key) {
			string value;
			if (!values.TryGetValue(key, out value)) {
				throw new KeyNotFoundException("ParseConfig has no key " + key);
			}
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
	}
}
