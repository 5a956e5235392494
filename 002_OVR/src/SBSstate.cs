/// <summary>
/// Global stereo-layout flags shared as static state. Each setter sets exactly one of isSBS, isTaB
/// or isSynopter, or none in set2D. is2D reports when none is set. isLR and isHalf are independent
/// and start true.
/// </summary>
static public class SBSstate {
	static public bool isSBS;
	static public bool isTaB;
	static public bool isSynopter;

	static public bool isLR = true;
	static public bool isHalf = true;

	static public void setSBS() {
		isSBS = true;
		isTaB = false;
		isSynopter = false;
	}

	static public void setTaB() {
		isSBS = false;
		isTaB = true;
		isSynopter = false;
	}

	static public void setSynopter() {
		isSBS = false;
		isTaB = false;
		isSynopter = true;
	}

	static public void set2D() {
		isSBS = false;
		isTaB = false;
		isSynopter = false;
	}

	static public bool is2D() {
		if (!isSBS && !isTaB && !isSynopter) {
			return true;
		}

		return false;
	}
}
