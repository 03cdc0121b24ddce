/*
 * Stands in for unity3dDll, the game's native plug-in (src/DllApi.cs), built into libunity3dDll.so.
 *
 * Files: initialize() keeps the folders it is given, and destroy() keeps them too: no connection is
 * ever made here, so it has nothing to end, and after a hot update's restart the game, which calls
 * initialize() only on its first pass, reads on from the same folders. Config, streaming-asset and
 * script reads look in the extern home first (updated copies), then in the internal home
 * (StreamingAssets): a config or streaming-asset path is relative to the home, a script path to
 * <home>/script/. The encrypted .ept4 files that ship are not decoded: their reads find nothing. What
 * the game saves itself is kept as given, unencrypted, at <extern home>/<path>, and found and read
 * back there.
 *
 * Servers: the game, login and update servers are not here. Nothing is ever connected and no
 * message comes; the game server reports a bad network; the login neither succeeds nor fails; an
 * update check finishes at once with nothing to download. Values the game sets (platform name,
 * unique code, server info, keep-alive) are kept.
 *
 * .NET marshals a bool return as a 4-byte int, a string as a UTF-8 char*, byte[] as a pointer to its
 * bytes and ref int as int*.
 */
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>

#define EXPORT __attribute__((visibility("default")))

static char internal_home[1024];
static char extern_home[1024];
static char app_home[1024];
static char dis_version[64];
static int initialized;

static char platform_name[256];
static char unique_code[256];
static char login_host[256];
static int login_port;
static char game_host[256];
static int game_port;
static int keep_alive_interval;

static void keep(char *dst, size_t size, const char *src)
{
	snprintf(dst, size, "%s", src ? src : "");
}

/* Opens <home>/<dir><path> in the extern home, else in the internal home. */
static FILE *open_file(const char *dir, const char *path)
{
	const char *homes[2] = { extern_home, internal_home };
	char full[4096];
	int i;
	if (!initialized || !path)
		return NULL;
	for (i = 0; i < 2; i++) {
		FILE *f;
		snprintf(full, sizeof full, "%s/%s%s", homes[i], dir, path);
		f = fopen(full, "rb");
		if (f)
			return f;
	}
	return NULL;
}

/* Size of the open file f, which it closes, or -1 when there is none. */
static int opened_size(FILE *f)
{
	long size;
	if (!f)
		return -1;
	fseek(f, 0, SEEK_END);
	size = ftell(f);
	fclose(f);
	return (int)size;
}

/* Size of the file, or -1 when it is not found. */
static int file_size(const char *dir, const char *path)
{
	return opened_size(open_file(dir, path));
}

/* Reads as much of the open file f as buff holds; *size gets the file's real size. */
static int read_file(FILE *f, unsigned char *buff, int buff_size, int *size)
{
	long n;
	if (!f)
		return 0;
	fseek(f, 0, SEEK_END);
	n = ftell(f);
	fseek(f, 0, SEEK_SET);
	fread(buff, 1, n < buff_size ? n : buff_size, f);
	fclose(f);
	*size = (int)n;
	return 1;
}

static int file_data(const char *dir, const char *path, unsigned char *buff, int buff_size, int *size)
{
	return read_file(open_file(dir, path), buff, buff_size, size);
}

EXPORT int initialize(const char *internal_home_path, const char *extern_home_path, const char *app_home_path, const char *version)
{
	keep(internal_home, sizeof internal_home, internal_home_path);
	keep(extern_home, sizeof extern_home, extern_home_path);
	keep(app_home, sizeof app_home, app_home_path);
	keep(dis_version, sizeof dis_version, version);
	initialized = 1;
	return 1;
}

EXPORT void destroy(void) {}

EXPORT int isValidAppHomePath(void) { return initialized; }
EXPORT int isValidInternalHomePath(void) { return initialized; }

EXPORT int getFileSizeFromConfig(const char *file_path) { return file_size("", file_path); }
EXPORT int hasFileInConfig(const char *file_path) { return file_size("", file_path) >= 0; }
EXPORT int getFileDataFromConfig(const char *file_path, unsigned char *buff, int buff_size, int *size)
{
	return file_data("", file_path, buff, buff_size, size);
}

EXPORT int getFileSizeFromStreamingAssets(const char *file_path) { return file_size("", file_path); }
EXPORT int hasFileInStreamingAssets(const char *file_path) { return file_size("", file_path) >= 0; }
EXPORT int getFileDataFromStreamingAssets(const char *file_path, unsigned char *buff, int buff_size, int *size)
{
	return file_data("", file_path, buff, buff_size, size);
}

EXPORT int getFileSizeFromScript(const char *file_path) { return file_size("script/", file_path); }
EXPORT int hasScriptFile(const char *file_path) { return file_size("script/", file_path) >= 0; }
EXPORT int getFileDataFromScript(const char *file_path, unsigned char *buff, int buff_size, int *size)
{
	return file_data("script/", file_path, buff, buff_size, size);
}

/* The encrypted files that ship: not decoded, so never found. */
EXPORT int getEPT4FileInfoFromStreamingAssets(const char *file_path, unsigned char *real_path, int *size) { return 0; }

/* The game's saves: <extern home>/<path>; the info call gives that real path (into the caller's
 * 256-byte buffer) and the size, and the data call reads the real path. */
EXPORT int getEPT4FileInfoFromExternStreamingAssets(const char *file_path, unsigned char *real_path, int *size)
{
	int n;
	snprintf((char *)real_path, 256, "%s/%s", extern_home, file_path);
	n = initialized ? opened_size(fopen((char *)real_path, "rb")) : -1;
	if (n < 0)
		return 0;
	*size = n;
	return 1;
}
EXPORT int getEPT4FileDataFromStreamingAssets(const char *file_path, unsigned char *buff, int buff_size, int *size)
{
	return read_file(fopen(file_path, "rb"), buff, buff_size, size);
}
EXPORT void saveEPT4FileDataToExternStreamingAssets(const char *file_path, unsigned char *data, int data_len)
{
	char full[4096];
	char *slash;
	FILE *f;
	if (!initialized)
		return;
	snprintf(full, sizeof full, "%s/%s", extern_home, file_path);
	for (slash = strchr(full + strlen(extern_home) + 1, '/'); slash; slash = strchr(slash + 1, '/')) {
		*slash = 0;
		mkdir(full, 0755);
		*slash = '/';
	}
	f = fopen(full, "wb");
	if (!f)
		return;
	fwrite(data, 1, data_len, f);
	fclose(f);
}

/* No update has been applied: the version is empty. */
EXPORT void getLastUpdateVersion(unsigned char *version) { version[0] = 0; }
EXPORT void getTempFile(void) {}
EXPORT void getSessionLock(const char *file_path, unsigned char *value) {}
EXPORT void cleanSessionBuff(const char *file_path, unsigned char *value) {}

/* Game-server and login network: never connected. */
EXPORT void startNetwork(void) {}
EXPORT void processNetwork(void) {}
EXPORT void lostNetwork(void) {}
EXPORT void disconnectWithServer(int host_id) {}
EXPORT void disconnectWithAllServer(void) {}
EXPORT void sendMsgToGameServer(int msg_id, int msg_len, unsigned char *msg_data) {}
EXPORT int isConnected(int host_id) { return 0; }
EXPORT int isBadNetwork(int host_id, int *err)
{
	*err = 1;
	return 1;
}
EXPORT int isLoginFailture(int *err) { return 0; }
EXPORT int getNextMessageSize(int host_id) { return -1; }
EXPORT int getNextMessage(int host_id, int *msg_id, int *msg_len, unsigned char *msg) { return 0; }
EXPORT int getAccountId(void) { return 0; }

EXPORT void setPlatformName(const char *name) { keep(platform_name, sizeof platform_name, name); }
EXPORT int isEmptyPlatformName(void) { return platform_name[0] == 0; }
EXPORT void setUniqueCode(const char *code) { keep(unique_code, sizeof unique_code, code); }
EXPORT void setLoginServerInfo(const char *host, int port)
{
	keep(login_host, sizeof login_host, host);
	login_port = port;
}
EXPORT void setSelectGameServerInfo(const char *host, int port)
{
	keep(game_host, sizeof game_host, host);
	game_port = port;
}
EXPORT void setKeepAliveInterval(int interval) { keep_alive_interval = interval; }

/* Update server: every check finishes at once with nothing to download. */
EXPORT void addDownloadUrl(const char *download_url) {}
EXPORT int doAfterUpdated(void) { return 1; }
EXPORT int startUpdateFiles(void) { return 1; }
EXPORT int startGetFileUpdateInfo(void) { return 1; }
EXPORT int checkUpdateFilesFinished(int *errcode)
{
	*errcode = 0;
	return 1;
}
EXPORT int checkGetFileUpdateInfoFinished(int *errcode)
{
	*errcode = 0;
	return 1;
}
EXPORT int getDownloadSize(void) { return 0; }
EXPORT float getUpdatingPercentage(void) { return 1.0f; }
EXPORT int isUpdateFinished(void) { return 1; }
EXPORT int getUpdateErrno(void) { return 0; }
EXPORT int checkUpdateThreadExit(void) { return 1; }
EXPORT int checkABFunc(void) { return 0; }
