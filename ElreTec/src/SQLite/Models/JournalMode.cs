/*
 * Lists SQLite journal modes with fixed values. DELETE is zero, so a default JournalMode means
 * DELETE.
 */
namespace SQLite.Models {
	public enum JournalMode {
		DELETE = 0,
		TRUNCATE = 1,
		PERSIST = 2,
		MEMORY = 3,
		WAL = 4,
		OFF = 5
	}
}
