# Felica Timecard: builds the program and the reader stand-in, starts it and runs the tests with Mono.
PROGRAM = src/bin/Debug/net48/FelicaTimeCard.exe
STUB_DIR = stubs/felica_for_vb
STUB = $(STUB_DIR)/libfelica_for_vb.so
FELICA_STUB_CARD ?= /tmp/felica_card.txt

export MONO_IOMAP = all
export FELICA_STUB_CARD
export LD_LIBRARY_PATH := $(CURDIR)/$(STUB_DIR)$(if $(LD_LIBRARY_PATH),:$(LD_LIBRARY_PATH))

.PHONY: build run test clean

build: $(STUB)
	dotnet build src/FelicaTimeCard.csproj

$(STUB): $(STUB_DIR)/felica_for_vb.c
	gcc -shared -fPIC -Wall -O2 -o $@ $<

run: build
	mono $(PROGRAM)

test: $(STUB)
	xvfb-run -a dotnet test tests/FelicaTimeCard.Tests

clean:
	rm -rf $(STUB) src/bin src/obj tests/FelicaTimeCard.Tests/bin tests/FelicaTimeCard.Tests/obj
