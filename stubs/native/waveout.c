// Stand-in for the Windows audio outputs: the Winmm.dll waveOut calls used by
// AudioDevice.cs, plus Kernel32 LocalAlloc/LocalFree. No sound is made; each
// action is logged to the file named by WAVEOUT_LOG, or to stderr.
// Build: gcc -shared -fPIC -O2 -o Winmm.dll waveout.c

#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <stdarg.h>
#include <pthread.h>

#define WAVE_MAPPER		0xFFFFFFFFu
#define WHDR_PREPARED		2u
#define MM_WOM_DONE		957u

#define MMSYSERR_NOERROR	0
#define MMSYSERR_BADDEVICEID	2
#define WAVERR_BADFORMAT	32
#define WAVERR_UNPREPARED	34

#define LMEM_ZEROINIT		0x40u

// Same layout as the C# structs (sequential, default packing, 64-bit)
typedef struct
{
	uint16_t FormatTag;
	uint16_t Channels;
	uint32_t SamplesPerSec;
	uint32_t BytesPerSec;
	uint16_t BlockAlign;
	uint16_t BitsPerSample;
} WAVEFORMATEX;

typedef struct
{
	void *pData;
	uint32_t BufferLength;
	uint32_t BytesRecorded;
	uintptr_t User;
	uint32_t Flags;
	uint32_t Loops;
	void *pNext;
	uintptr_t Reserved;
} WAVEHEADER;

typedef void (*WAVECALLBACK)(void *hwo, uint32_t uMsg, void *dwInstance, void *dwParam1, void *dwParam2);

typedef struct
{
	uint32_t output;
	uint32_t samples_per_sec;
	WAVECALLBACK callback;
	void *instance;
	int playing;
	int paused;
	uint32_t volume;
	uint32_t bytes;
} WAVEOUT;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

// One line per action, to WAVEOUT_LOG (appended, closed each time) or stderr
static void log_line(uint32_t output, const char *fmt, ...)
{
	const char *name = getenv("WAVEOUT_LOG");
	FILE *f = NULL;
	va_list ap;

	if (name != NULL && name[0] != 0)
	{
		f = fopen(name, "a");
	}
	if (f == NULL)
	{
		f = stderr;
	}
	fprintf(f, "waveOut %u: ", output + 1);
	va_start(ap, fmt);
	vfprintf(f, fmt, ap);
	va_end(ap);
	fputc('\n', f);
	if (f == stderr)
	{
		fflush(f);
	}
	else
	{
		fclose(f);
	}
}

uint32_t waveOutGetNumDevs(void)
{
	const char *s = getenv("WAVEOUT_DEVICES");

	if (s == NULL || s[0] == 0)
	{
		return 2;
	}
	return (uint32_t)strtoul(s, NULL, 10);
}

int waveOutOpen(void **phwo, uint32_t uDeviceID, const WAVEFORMATEX *pwf, void *dwCallback, void *dwInstance, uint32_t fdwOpen)
{
	WAVEOUT *h;

	(void)fdwOpen;
	if (uDeviceID == WAVE_MAPPER)
	{
		uDeviceID = 0;
	}
	else if (uDeviceID >= waveOutGetNumDevs())
	{
		return MMSYSERR_BADDEVICEID;
	}
	if (pwf->FormatTag != 1)
	{
		return WAVERR_BADFORMAT;
	}
	h = malloc(sizeof(WAVEOUT));
	h->output = uDeviceID;
	h->samples_per_sec = pwf->SamplesPerSec;
	h->callback = (WAVECALLBACK)dwCallback;
	h->instance = dwInstance;
	h->playing = 0;
	h->paused = 0;
	h->volume = 0xFFFFFFFFu;
	h->bytes = 0;
	*phwo = h;
	log_line(h->output, "open %u samples/s", h->samples_per_sec);
	return MMSYSERR_NOERROR;
}

int waveOutClose(void *hwo)
{
	WAVEOUT *h = hwo;

	log_line(h->output, "close");
	free(h);
	return MMSYSERR_NOERROR;
}

int waveOutPrepareHeader(void *hwo, WAVEHEADER *pwh, uint32_t cbwh)
{
	(void)hwo;
	(void)cbwh;
	pwh->Flags |= WHDR_PREPARED;
	return MMSYSERR_NOERROR;
}

int waveOutUnprepareHeader(void *hwo, WAVEHEADER *pwh, uint32_t cbwh)
{
	(void)hwo;
	(void)cbwh;
	pwh->Flags &= ~WHDR_PREPARED;
	return MMSYSERR_NOERROR;
}

int waveOutWrite(void *hwo, WAVEHEADER *pwh, uint32_t cbwh)
{
	WAVEOUT *h = hwo;

	(void)cbwh;
	if ((pwh->Flags & WHDR_PREPARED) == 0)
	{
		return WAVERR_UNPREPARED;
	}
	// Only the length is kept
	pthread_mutex_lock(&lock);
	h->playing = 1;
	h->bytes = pwh->BufferLength;
	log_line(h->output, "play %u bytes, %.1f Hz", h->bytes, (double)h->samples_per_sec / h->bytes);
	pthread_mutex_unlock(&lock);
	return MMSYSERR_NOERROR;
}

// Ends the play, if any, and reports the buffer done as the driver would
static void stop_play(WAVEOUT *h, int clear_paused)
{
	int was_playing;

	pthread_mutex_lock(&lock);
	was_playing = h->playing;
	h->playing = 0;
	if (clear_paused)
	{
		h->paused = 0;
	}
	if (was_playing)
	{
		log_line(h->output, "stop");
	}
	pthread_mutex_unlock(&lock);
	if (was_playing && h->callback != NULL)
	{
		h->callback(h, MM_WOM_DONE, h->instance, NULL, NULL);
	}
}

int waveOutBreakLoop(void *hwo)
{
	stop_play(hwo, 0);
	return MMSYSERR_NOERROR;
}

int waveOutReset(void *hwo)
{
	stop_play(hwo, 1);
	return MMSYSERR_NOERROR;
}

int waveOutPause(void *hwo)
{
	WAVEOUT *h = hwo;

	pthread_mutex_lock(&lock);
	h->paused = 1;
	log_line(h->output, "pause");
	pthread_mutex_unlock(&lock);
	return MMSYSERR_NOERROR;
}

int waveOutRestart(void *hwo)
{
	WAVEOUT *h = hwo;

	pthread_mutex_lock(&lock);
	h->paused = 0;
	log_line(h->output, "resume");
	pthread_mutex_unlock(&lock);
	return MMSYSERR_NOERROR;
}

int waveOutGetVolume(void *hwo, uint32_t *dwVolume)
{
	WAVEOUT *h = hwo;

	pthread_mutex_lock(&lock);
	*dwVolume = h->volume;
	pthread_mutex_unlock(&lock);
	return MMSYSERR_NOERROR;
}

int waveOutSetVolume(void *hwo, uint32_t dwVolume)
{
	WAVEOUT *h = hwo;

	pthread_mutex_lock(&lock);
	h->volume = dwVolume;
	// Low word is the left channel; percent rounded to nearest
	log_line(h->output, "volume %u%%", ((dwVolume & 0xFFFFu) * 100u + 32767u) / 65535u);
	pthread_mutex_unlock(&lock);
	return MMSYSERR_NOERROR;
}

// Kernel32 stand-ins (loaded for "Kernel32.dll" through a dllmap)
void *LocalAlloc(uint32_t uFlags, uint32_t uBytes)
{
	if (uFlags & LMEM_ZEROINIT)
	{
		return calloc(1, uBytes);
	}
	return malloc(uBytes);
}

void *LocalFree(void *hMem)
{
	free(hMem);
	return NULL;
}
