-- Tables and routines that the parts read and write.
CREATE TABLE IF NOT EXISTS bufferwaiting (
    trgbuffer bytea,
    powerq_ernr text,
    powerq_library text,
    file text,
    filelibrary text,
    asuser text,
    asprogramname text,
    trgtimestamp text,
    status text
);
-- A table made when trgbuffer was text takes bytea as well.
ALTER TABLE bufferwaiting ALTER COLUMN trgbuffer TYPE bytea USING trgbuffer::bytea;

CREATE TABLE IF NOT EXISTS utilisation_analysis (
    timestamp text,
    asfields text
);

CREATE TABLE IF NOT EXISTS config (
    configname text PRIMARY KEY,
    configuration text
);

-- The records that DS_TRG_AS400toDB stores, one row each.
CREATE TABLE IF NOT EXISTS as400todb (
    person text,
    satzinhalt text UNIQUE,
    programm text,
    schluessel text,
    addon text
);

CREATE OR REPLACE FUNCTION person_as400(art text) RETURNS text
LANGUAGE sql AS $$ SELECT art $$;

-- Stores the record it is given; a record it already holds raises MPSRTRG4E0010.
CREATE OR REPLACE PROCEDURE DS_TRG_AS400toDB(p_person text, p_satzinhalt text, p_programm text, p_schluessel text, p_addon text)
LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM as400todb WHERE satzinhalt = p_satzinhalt) THEN
        RAISE EXCEPTION 'MPSRTRG4E0010';
    END IF;
    INSERT INTO as400todb VALUES (p_person, p_satzinhalt, p_programm, p_schluessel, p_addon);
END $$;

-- Sample settings for this machine: the IBM i system localhost on the stand-in, PostgreSQL on
-- 127.0.0.1 as directsync, and the log folder /tmp/.
INSERT INTO config (configname, configuration) VALUES
    ('systemsync4iquell', 'localhost'),
    ('systemsync4iquelluser', 'DIRECTSYNC'),
    ('systemsync4iquellkennwort', 'directsync'),
    ('systemsync4idb2server', '127.0.0.1'),
    ('systemsync4idb2user', 'directsync'),
    ('systemsync4idb2kennwort', 'directsync'),
    ('IAPTRACE', 'false'),
    ('systemsync4ijobstart', '/tmp/')
ON CONFLICT (configname) DO NOTHING;
