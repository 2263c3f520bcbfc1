/*
 * Stand-in for the felica_for_vb library and a PaSoRi reader, written for
 * running and testing Felica Timecard without them.
 *
 * A card lies on the reader while the file named by the environment variable
 * FELICA_STUB_CARD exists and begins with 16 hex digits: they are the card's
 * IDm, byte by byte in that order. The PMm of the card is zero.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define TEXT_SIZE 40

#define FELICA_ERROR_NOT_OCCURRED 1000
#define FELICA_LIBRARY_NOT_INITIALIZED 1005
#define FELICA_READER_WRITER_NOT_OPENED 1029
#define FELICA_POLLING_ERROR 1036
#define RW_ERROR_NOT_OCCURRED 100
#define RW_CARD_NOT_FOUND 157

static int initialized = 0;
static int reader_open = 0;
static int last_error = FELICA_ERROR_NOT_OCCURRED;
static int last_rw_error = RW_ERROR_NOT_OCCURRED;

static int fail(int error, int rw_error)
{
	last_error = error;
	last_rw_error = rw_error;
	return 0;
}

/* fails unless the library is initialized and, where needed, the reader is open */
static int ready(int need_open)
{
	if (!initialized)
		return fail(FELICA_LIBRARY_NOT_INITIALIZED, RW_ERROR_NOT_OCCURRED);
	if (need_open && !reader_open)
		return fail(FELICA_READER_WRITER_NOT_OPENED, RW_ERROR_NOT_OCCURRED);
	return 1;
}

int initialize_library(void)
{
	initialized = 1;
	return 1;
}

int dispose_library(void)
{
	if (!ready(0))
		return 0;
	initialized = 0;
	reader_open = 0;
	return 1;
}

int get_version_information(char *version_information)
{
	if (!ready(0))
		return 0;
	snprintf(version_information, TEXT_SIZE, "felica_for_vb stand-in 1.0");
	return 1;
}

int get_copyright_information(char *copyright_information)
{
	if (!ready(0))
		return 0;
	snprintf(copyright_information, TEXT_SIZE, "felica_for_vb stand-in, no copyright");
	return 1;
}

int open_reader_writer_auto(void)
{
	if (!ready(0))
		return 0;
	reader_open = 1;
	return 1;
}

int reader_writer_is_open(int *open_flag)
{
	if (!ready(0))
		return 0;
	*open_flag = reader_open;
	return 1;
}

int close_reader_writer(void)
{
	if (!ready(1))
		return 0;
	reader_open = 0;
	return 1;
}

int get_last_error_types(int *error_type, int *rw_error_type)
{
	*error_type = last_error;
	*rw_error_type = last_rw_error;
	return 1;
}

int rw_check_firmware_version(unsigned char module_number, unsigned char *module_version)
{
	(void)module_number;
	if (!ready(1))
		return 0;
	module_version[0] = 0x00;
	module_version[1] = 0x01;
	return 1;
}

/* reads the IDm of the card on the reader; returns 0 when there is none */
static int read_card(unsigned char *idm)
{
	const char *path = getenv("FELICA_STUB_CARD");
	char text[17] = {0};
	FILE *file;
	int i;

	if (path == NULL || (file = fopen(path, "r")) == NULL)
		return 0;
	i = (int)fread(text, 1, 16, file);
	fclose(file);
	if (i < 16 || strspn(text, "0123456789abcdefABCDEF") < 16)
		return 0;
	for (i = 0; i < 8; i++) {
		char pair[3] = { text[2 * i], text[2 * i + 1], 0 };
		idm[i] = (unsigned char)strtoul(pair, NULL, 16);
	}
	return 1;
}

int rw_polling(unsigned char *system_code, unsigned char time_slot,
	unsigned char *number_of_cards, unsigned char *card_idm, unsigned char *card_pmm)
{
	unsigned char idm[8];

	(void)system_code;
	(void)time_slot;
	if (!ready(1))
		return 0;
	if (!read_card(idm)) {
		*number_of_cards = 0;
		return fail(FELICA_POLLING_ERROR, RW_CARD_NOT_FOUND);
	}
	memcpy(card_idm, idm, 8);
	memset(card_pmm, 0, 8);
	*number_of_cards = 1;
	return 1;
}
